/*
 * Keeps one shared instance that builds three components from assembly files in the process's
 * current directory and hands them out as IBusiness, IUser and IQuery. Each property calls
 * GetFunctionHandle with its own key only while its field is null, so a loaded object is reused. A
 * failed load returns null and is tried again on the next access.
 */
using System;
using System.Collections.Generic;
using Material.LogicHead;
using Material.SearchHead;
using Material.UserHead;
using System.Reflection;
using System.IO;
using Support;

namespace Material.Proxy
{
    public class ExecEnter
    {
        private Dictionary<string, string> _assemblyKeyValueList;

        private IBusiness _businessFuncHandle;
        private IUser _userFuncHandle;
        private IQuery _queryFuncHandle;

        private static ExecEnter _execEnter;

        public static ExecEnter Create()
        {
            if (_execEnter == null)
            {
                _execEnter = new ExecEnter();
            }

            return _execEnter;
        }

        private ExecEnter()
        {
            _assemblyKeyValueList = new Dictionary<string, string>();
            // Each key is an assembly name that a property passes in, and each value is the full
            // type name to create from that assembly.
            _assemblyKeyValueList.Add(StringTable.Get(0), StringTable.Get(14));
            _assemblyKeyValueList.Add(StringTable.Get(64), StringTable.Get(76));
            _assemblyKeyValueList.Add(StringTable.Get(116), StringTable.Get(132));
        }

        private object GetFunctionHandle(string assemblyName)
        {
            // The folder is the current working directory, not the executable's folder, so the
            // result depends on where the process was started.
            string assemblyPath = Environment.CurrentDirectory + StringTable.Get(178) + assemblyName + StringTable.Get(184);
            if (File.Exists(assemblyPath) == false)
            {
                return null;
            }

            Assembly assemb = Assembly.LoadFile(assemblyPath);
            if (assemb == null)
            {
                return null;
            }

            // The indexer throws KeyNotFoundException for a name that is not a dictionary key;
            // only the three properties call this, with the three keys.
            Type t = assemb.GetType(_assemblyKeyValueList[assemblyName]);
            if (t == null)
            {
                return null;
            }

            // The lookup matches only a public parameterless constructor; a type without one
            // yields null.
            ConstructorInfo constructorInfo = t.GetConstructor(new Type[] { });
            if (constructorInfo == null)
            {
                return null;
            }
            return constructorInfo.Invoke(new object[] { });
        }

        public IBusiness BusinessFuncHandle
        {
            get
            {
                if (_businessFuncHandle == null)
                {
                    // The cast throws InvalidCastException if the created type does not implement
                    // IBusiness; a null handle casts to null.
                    _businessFuncHandle = (IBusiness)GetFunctionHandle(StringTable.Get(0));
                }

                return _businessFuncHandle;
            }
        }

        public IUser UserFuncHandle
        {
            get
            {
                if (_userFuncHandle == null)
                {
                    _userFuncHandle = (IUser)GetFunctionHandle(StringTable.Get(64));
                }

                return _userFuncHandle;
            }
        }

        public IQuery QueryFuncHandle
        {
            get
            {
                if (_queryFuncHandle == null)
                {
                    _queryFuncHandle = (IQuery)GetFunctionHandle(StringTable.Get(116));
                }

                return _queryFuncHandle;
            }
        }
    }
}
