/*
 * Turns JSON text or Json.NET tokens into Hashtables and dictionaries keyed by property name. The
 * string overload of GetKeyValueTable parses a single object and keeps each value as a JToken. The
 * JObject overload does the same for an already parsed object, and the list methods walk a JArray
 * and call it once per element. GetJsonObject is the shared step that turns a stored JToken into a
 * plain value, and here it is always used with typeof(string).
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections;
using System.Collections.Generic;

namespace Material.Common
{
    /// <summary>
    /// JSON数据转换帮助类
    /// </summary>
    public partial class JsonHelper
    {
        #region Json转为单个Hashtable
        /// <summary>
        /// 获取KeyValueTable对象 - 对象属性名作为Key，属性值作为Value
        /// </summary>
        /// <param name="json">Json数据串</param>
        /// <returns></returns>
        public static Hashtable GetKeyValueTable(string json)
        {
            Hashtable returnValue = new Hashtable();
            JObject jObj;
            if (!string.IsNullOrEmpty(json))
            {
                // Cuts the text down to the span from the first '{' to the last '}' when anything
                // follows that last brace. Example: for abc{"a":1}xyz the braces sit at 3 and 9,
                // so Substring(3, 7) leaves {"a":1}. When the last '}' is already the final
                // character, the text is passed on unchanged.
                int _LastEndIndex = json.LastIndexOf("}") - json.IndexOf("{");
                if (json.LastIndexOf("}") != json.Length - 1)
                {
                    json = json.Substring(json.IndexOf("{"), _LastEndIndex + 1);
                }
                // The cast needs a JSON object at the top level; a top-level array gives an
                // InvalidCastException.
                jObj = (JObject)JsonConvert.DeserializeObject(json);
                if (jObj != null)
                {
                    foreach (JToken item in jObj.AsJEnumerable())
                    {
                        JProperty prop = (JProperty)item;
                        // Values are stored as JTokens, so callers pass them to GetJsonObject to
                        // get plain values.
                        returnValue[prop.Name] = prop.Value;
                    }
                }
            }
            jObj = null;
            return returnValue;
        }
        #endregion
        #region Json转为Hashtable集合
        /// <summary>
        /// 获取KeyValueTable集合
        /// </summary>
        /// <param name="listObj">Hashtable对象列表</param>
        /// <returns></returns>
        public static List<Hashtable> GetKeyValueTableOfList(object listObj)
        {
            List<Hashtable> returnValue = new List<Hashtable>();
            // A C# null or a JSON null token yields an empty list; anything other than a JArray of
            // JObjects fails at the casts below.
            JToken token = (JToken)listObj;
            if (token == null || token.Type == JTokenType.Null)
            {
                return returnValue;
            }
            JArray jsonAry = (JArray)token;
            JObject jsonObj;
            Hashtable table;
            Hashtable subTable;
            foreach (JToken jAry in jsonAry)
            {
                jsonObj = (JObject)jAry;
                table = GetKeyValueTable(jsonObj);
                // Objects with no properties are skipped, so the list can be shorter than the
                // array.
                if (table != null && table.Count > 0)
                {
                    subTable = new Hashtable();
                    foreach (DictionaryEntry de in table)
                    {
                        // Each value is converted to a string; for example, the number 12 becomes
                        // "12".
                        subTable[de.Key] = GetJsonObject(de.Value, typeof(string));
                    }
                    returnValue.Add(subTable);
                }
            }
            return returnValue;
        }
        #endregion
        #region 单Json转为KeyValues
        /// <summary>
        /// 获取键值对集合
        /// </summary>
        /// <param name="json">JSON</param>
        /// <returns></returns>
        public static IDictionary<string, object> ConvertJsonToKeyValues(string json)
        {
            IDictionary<string, object> returnValue = new Dictionary<string, object>();
            JObject jsonObj = (JObject)JsonConvert.DeserializeObject(json);
            if (jsonObj != null)
            {
                foreach (JToken item in jsonObj.AsJEnumerable())
                {
                    JProperty prop = (JProperty)item;
                    // Only values without child tokens are kept, so nested objects and non-empty
                    // arrays are skipped. Example: {"ResultCode":0,"Data":{"x":1}} yields just
                    // ResultCode = "0".
                    if (!prop.Value.HasValues)
                    {
                        returnValue[prop.Name] = GetJsonObject(prop.Value, typeof(string));
                    }
                }
            }
            jsonObj = null;
            return returnValue;
        }
        #endregion
        #region 获取Json对象
        /// <summary>
        /// 将Json值转换为指定类型的对象
        /// </summary>
        /// <param name="token">JSON值(JToken)</param>
        /// <param name="t">目标类型</param>
        /// <returns></returns>
        public static object GetJsonObject(object token, System.Type t)
        {
            // A non-null argument must be a JToken, or the cast throws.
            return token == null ? null : ((JToken)token).ToObject(t);
        }
        /// <summary>
        /// 获取Hashtable对象 - 对象属性名作为Key，属性值作为Value
        /// </summary>
        /// <param name="jsonObj">JSON对象</param>
        /// <returns></returns>
        internal static Hashtable GetKeyValueTable(JObject jsonObj)
        {
            Hashtable returnValue = new Hashtable();
            JObject jObj = jsonObj;
            JProperty prop;
            // A null jsonObj throws here; each property name maps to its JToken value.
            foreach (JToken item in jObj.AsJEnumerable())
            {
                prop = (JProperty)item;
                returnValue[prop.Name] = prop.Value;
            }
            prop = null;
            jObj = null;
            return returnValue;
        }
        #endregion
        #region 不同名Json值获取(单个json)
        /// <summary>
        /// 获取Hashtable集合中的Key
        /// </summary>
        /// <param name="listObj">对象列表</param>
        /// <returns></returns>
        public static Hashtable GetJsonKeyValueTableOfList(object listObj)
        {
            Hashtable returnValue = new Hashtable();
            JToken token = (JToken)listObj;
            if (token == null || token.Type == JTokenType.Null)
            {
                return returnValue;
            }
            JArray jsonAry = (JArray)token;
            JObject jsonObj;
            Hashtable table;
            foreach (JToken jAry in jsonAry)
            {
                jsonObj = (JObject)jAry;
                table = GetKeyValueTable(jsonObj);
                // Keys are merged across all array elements, and the first element that has a key
                // wins. Example: [{"a":1},{"a":2,"b":3}] gives a → 1 and b → 3, both still as
                // JTokens.
                foreach (string key in table.Keys)
                {
                    if (!returnValue.Contains(key))
                    {
                        returnValue.Add(key, table[key]);
                    }
                }
            }
            return returnValue;
        }
        #endregion
    }
}
