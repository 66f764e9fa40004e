/*
 * Defines the two shapes that JsonHelper.ParseFromJson fills from WeChat OAuth replies: the token
 * reply from the code exchange and the user-profile reply. Public member names match the JSON
 * keys, so renaming a member stops that key from being filled.
 */
namespace MelvoBex.Root.OtherLogin
{
    /// <summary>
    /// Filled by GetWeChatToken; its access_token and openid are what GetWeChatUserInfo needs next.
    /// </summary>
    class WeChatOAuthToken
    {
        public string access_token;
        /// <summary>
        /// Kept as a string, so a numeric lifetime in the reply is stored as text.
        /// </summary>
        public string expires_in;
        public string refresh_token;
        public string openid;
        public string scope;
        /// <summary>
        /// Each capitalized property reads and writes the same public field as its lowercase twin,
        /// so both names always show one value.
        /// </summary>
        public string Access_token { get { return access_token; } set { access_token = value; } }
        public string Expires_in { get { return expires_in; } set { expires_in = value; } }
        public string Refresh_token { get { return refresh_token; } set { refresh_token = value; } }
        public string Openid { get { return openid; } set { openid = value; } }
        public string Scope { get { return scope; } set { scope = value; } }
    }

    class WeChatOAuthUser
    {
        /// <summary>
        /// The public parameterless constructor is required by Activator.CreateInstance in
        /// ParseFromJson.
        /// </summary>
        public WeChatOAuthUser()
        {
        }
        private string _openid;
        public string openid
        {
            get
            {
                return _openid;
            }
            set
            {
                _openid = value;
            }
        }

        private string _language;

        public string language
        {
            get
            {
                return _language;
            }
            set
            {
                _language = value;
            }
        }
        private string _nickname;
        public string nickname
        {
            get
            {
                return _nickname;
            }
            set
            {
                _nickname = value;
            }
        }

        private string _sex;
        public string sex
        {
            get
            {
                return _sex;
            }
            set
            {
                _sex = value;
            }
        }

        private string _province;
        public string province
        {
            get
            {
                return _province;
            }
            set
            {
                _province = value;
            }
        }
        private string _city;

        public string city
        {
            get
            {
                return _city;
            }
            set
            {
                _city = value;
            }
        }

        private string _country;

        public string country
        {
            get
            {
                return _country;
            }
            set
            {
                _country = value;
            }
        }

        private string _headimgUrl;
        /// <summary>
        /// The property name headimgurl is what matches the JSON key; the private backing field's
        /// different casing plays no part in deserialization.
        /// </summary>
        public string headimgurl
        {
            get
            {
                return _headimgUrl;
            }
            set
            {
                _headimgUrl = value;
            }
        }

        /// <summary>
        /// An array, so a reply listing several privileges fills it in order; it stays null when
        /// the key is absent.
        /// </summary>
        private string[] _privilege;

        public string[] privilege
        {
            get
            {
                return _privilege;
            }
            set
            {
                _privilege = value;
            }
        }

        private string _unionid;
        public string unionid
        {
            get
            {
                return _unionid;
            }
            set
            {
                _unionid = value;
            }
        }
    }
}
