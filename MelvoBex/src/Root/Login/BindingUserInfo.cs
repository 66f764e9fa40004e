/*
 * Holds the values for binding a third-party sign-in to an account, as a plain settable property
 * bag with no validation. Every property returns what was last set; strings default to null and
 * numbers to 0.
 */
namespace MelvoBex.Root.Login
{
    public class BindingUserInfo
    {
        /// <summary>
        /// openid and facename are sent unchanged in the binding body, while in quick login they go
        /// through HexEncode.
        /// </summary>
        private string _openid;

        private string _nickname;

        private string _username;

        /// <summary>
        /// Stored as given; hex encoding is applied only when WebString builds the binding body.
        /// </summary>
        private string _password;

        /// <summary>
        /// Its name matches the cv field of the binding request, which WebString fills from the
        /// tool version.
        /// </summary>
        private string _cv;

        private string _facename;

        /// <summary>
        /// stype and btype match the same-named integer fields of the binding request, which are
        /// sent as decimal text.
        /// </summary>
        private int _stype;

        private int _btype;

        private int _Source;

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

        public string username
        {
            get
            {
                return _username;
            }
            set
            {
                _username = value;
            }
        }

        public string password
        {
            get
            {
                return _password;
            }
            set
            {
                _password = value;
            }
        }

        public string cv
        {
            get
            {
                return _cv;
            }
            set
            {
                _cv = value;
            }
        }

        public int stype
        {
            get
            {
                return _stype;
            }
            set
            {
                _stype = value;
            }
        }


        public string facename
        {
            get
            {
                return _facename;
            }
            set
            {
                _facename = value;
            }
        }

        public int btype
        {
            get
            {
                return _btype;
            }
            set
            {
                _btype = value;
            }
        }

        public int Source
        {
            get
            {
                return _Source;
            }
            set
            {
                _Source = value;
            }
        }
    }
}
