/*
 * Drives a phone-number registration form: per-field checks, an SMS code request with a resend
 * countdown, and a submit that runs on a worker thread while a status line animates. uptoTo locks
 * the inputs, starts timer1 and runs upToRun. upToRun validates through IsTo and IsWrong, posts
 * the fields through WebClass and RENVALOR.Utils.PutUrl, and sets upTo on success or bad
 * otherwise. Each timeUpdate call advances the status dots; once bad is set or the call count
 * passes 1200, it stops the worker, unlocks the form, focuses the failed field and ends the resend
 * countdown. The shared thread field means starting the submit or the image fetch aborts the
 * other.
 */
using MelvoBex.Dialog._1;
using MelvoBex.Root;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Drawing;

namespace MelvoBex.Dialog_F._1
{
    public class RegistrationWin_F
    {

        private delegate void flash();

        private RegistrationWin main;
        private String session_id;
        private Thread thread;

        /// <summary>
        /// Set true only when the register call returns ret 1.
        /// </summary>
        public Boolean upTo = false;
        /// <summary>
        /// Field that failed validation: 1 phone, 2 code, 3 nickname, 4 password, 5 confirm, -1
        /// none; timeUpdate focuses it and then resets it.
        /// </summary>
        private int focusIndex = -1;
        /// <summary>
        /// Tells timeUpdate the submit ended without success, so it stops waiting and unlocks the
        /// form.
        /// </summary>
        private Boolean bad = false;
        public string cgUrl = TempVar.cgUrl;

        /// <summary>
        /// Resend countdown, counted down from 59; a value below 0 makes timer2Tick stop and reset
        /// it.
        /// </summary>
        private int second = 59;
        /// <summary>
        /// Counts timeUpdate calls since the last submit; it drives the dot animation and the
        /// 1200-call limit.
        /// </summary>
        private int time = 0;


        public RegistrationWin_F(RegistrationWin rw)
        {
            main = rw;
            upTo = false;
        }

        /// <summary>
        /// 锁定用户操作
        /// </summary>
        public void userCv(bool f)
        {
            // Toggles every input and button1/button3 together: false while a submit runs, true
            // when timeUpdate ends the wait. btnGetCode is left to the countdown.
            main.tbPhoneNumber.Enabled = f;
            main.tbVerifyPassword.Enabled = f;
            main.tbIdentifyCode.Enabled = f;
            main.tbPassword.Enabled = f;
            main.tbNickName.Enabled =f;
            main.button1.Enabled = f;
            main.button3.Enabled = f;
        }

        /// <summary>
        /// 上传修改数据
        /// </summary>
        public void uptoTo()
        {

            // A worker still running is aborted first; bad and time are reset so the next
            // timeUpdate calls start a fresh wait.
            if (thread != null) thread.Abort();
            bad = false;
            time = 0;
            userCv(false);
            main.timer1.Start();
            thread = new Thread(new ThreadStart(upToRun));
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>
        /// 关闭注册界面
        /// </summary>
        public void closeWin() {
            // Called from the worker thread, so it re-invokes itself on the form's UI thread
            // before closing.
            if (main.InvokeRequired)
            {
                flash d = new flash(closeWin);
                main.Invoke(d);
            }
            else
            {
                main.Close();
            }
        }

        /// <summary>
        /// 上传修改数据
        /// </summary>
        public void upToRun()
        {
            try
            {
                // A failed check only sets bad; IsWrong has already shown the message and set
                // focusIndex for timeUpdate.
                if (IsTo())
                { 
                    // GetPutUrl returns a pair: element 0 goes into GetPutAction with the fields,
                    // element 1 is the address PutUrl posts to.
                    Object[] HexURL = WebClass.GetPutUrl("/interapi/sso/v2/user/real_name_system_register?");
                    string sendURL = HexURL[0].ToString();
                    string baseURL = HexURL[1].ToString();

                    Hashtable ht = new Hashtable();

                    // username, password and nickname pass through WebClass.StrToHex; the code and
                    // the source value are sent as typed.
                    ht["username"] = WebClass.StrToHex(main.tbPhoneNumber.Text);
                    ht["password"] = WebClass.StrToHex(main.tbPassword.Text);
                    ht["nickname"] = WebClass.StrToHex(main.tbNickName.Text);
                    ht["answer"] = main.tbIdentifyCode.Text;
                    ht["source"] = "0";

                    string sendAction = WebClass.GetPutAction(ht, sendURL);
                    // The request body is UTF-8 encoded, while the reply bytes are decoded with
                    // Encoding.Default.
                    Hashtable all = WebClass.jsonToHash(Encoding.Default.GetString(RENVALOR.Utils.PutUrl(baseURL, Encoding.UTF8.GetBytes(sendAction))));

                    // ret 1 means success and ret 0 a rejection with an optional msg; any other
                    // value is reported as a network failure. Every outcome but success ends with
                    // bad set.
                    if (all["ret"].ToString() == "1")
                    {
                        MessageBox.Show("注册成功，请牢记您的账号密码哦:>", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        upTo = true;
                    }
                    else if (all["ret"].ToString() == "0")
                    {
                        if (all["msg"] != null)
                        {
                            MessageBox.Show(all["msg"].ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("注册失败，请重新尝试注册。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        bad = true;
                    }
                    else
                    {
                        MessageBox.Show("网络接连失败，请检查网络重新尝试。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    
                   
                    // Only success closes the window; every other path sets bad so timeUpdate
                    // unlocks the form.
                    if (upTo)
                    {
                        closeWin();
                    }
                    else { bad = true; }
                }
                else { bad = true; }
            }
            catch
            {
                // Any exception, including a reply with no ret key or a failed request, is
                // reported as a network failure.
                bad = true;
                MessageBox.Show("网络接连失败，请检查网络重新尝试。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                IDictionary<string, string> rParams = new Dictionary<string, string>(); 
                rParams.Add("password", WebClass.StrToHex(main.tbPassword.Text));
                rParams.Add("phonenumber", WebClass.StrToHex(main.tbPhoneNumber.Text));
                rParams.Add("answer", main.tbIdentifyCode.Text);
                rParams.Add("sessionid", session_id);
            }
        }

        /// <summary>
        /// Returns IsWrong's result unchanged; IsWrong returns true when every check passes.
        /// </summary>
        public Boolean IsTo()
        {
            if (!IsWrong()) return false;
            return true;
        }

        /// <summary>
        /// 判断格式是否正确
        /// </summary>
        /// <returns></returns>
        public Boolean IsWrong()
        {
            // Checks run in field order and stop at the first failure, showing a message box and
            // setting focusIndex. Each check first reads a flag on the form (phoneIsRight and the
            // rest) and passes when that flag equals 1.
            if (main.phoneIsRight != 1)
            {
                // For the phone field a flag other than 1 is not enough: the text must also be
                // empty or fail the number pattern, which allows an optional minus sign and
                // decimal part, e.g. -12.5.
                if (main.tbPhoneNumber.Text == null || main.tbPhoneNumber.Text == "")
                {
                    MessageBox.Show("当前手机号输入为空，请检查并重新提交。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    focusIndex = 1;
                    return false;
                }
                else if (!(Regex.IsMatch(main.tbPhoneNumber.Text, @"^(-?\d+)(\.\d+)?$", RegexOptions.Compiled)))
                {
                    MessageBox.Show("当前手机号输入格式有误，请检查并重新提交。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    focusIndex = 1;
                    return false;
                }
            }
            // A code flag other than 1 fails at once with the four-digit message, without
            // re-reading the text.
            if (main.codeIsRight != 1)
            {
                MessageBox.Show("当前验证码输入格式有误，应为4位数字，请检查并重新提交。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                focusIndex = 2;
                return false;
            }
            else if (main.nicknameIsRight != 1)
            {
                // Nickname length is weighted: ASCII letters and digits count 1, any other char
                // counts 2; e.g. "ab" plus two Chinese characters gives 2 + 4 = 6.
                int EnChar = 0;
                int Number = 0;
                int ChChar = 0;
                char[] temp = main.tbNickName.Text.ToArray();
                for (int i = 0; i < temp.Length; i++)
                {
                    if (temp[i] >= 97 && temp[i] <= 122 || temp[i] >= 65 && temp[i] <= 90)
                    {
                        EnChar += 1;
                    }
                    else if (temp[i] >= 48 && temp[i] <= 57)
                    {
                        Number += 1;
                    }
                    else
                    {
                        ChChar += 1;
                    }
                }
                int Sum = EnChar + Number + (ChChar * 2);
                if (Sum < 3)
                    MessageBox.Show("当前昵称输入过短，请检查并重新提交。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else if (Sum > 15)
                    MessageBox.Show("当前昵称输入过长，请检查并重新提交。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // With the flag not 1 this branch returns false whatever the sum; the message box
                // appears only for sums below 3 or above 15.
                focusIndex = 3;
                return false;
            }
            else if (main.passwordIsRight != 1)
            {
                // Returns false whenever the flag is not 1; the length message appears only under
                // 4 characters.
                if (main.tbPassword.Text.Length < 4)
                    MessageBox.Show("当前密码输入过短，请检查并重新提交。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                focusIndex = 4;
                return false;
            }
            else if (main.conPasswordIsRight != 1)
            {
                if (main.tbPassword.Text != main.tbVerifyPassword.Text)
                    MessageBox.Show("两次输入的密码不一致，请检查并重新提交。", "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // As with the password, the mismatch message appears only when the texts differ,
                // but the check fails whenever the flag is not 1.
                focusIndex = 5;
                return false;
            }
            return true;
        }

        /// <summary>
        /// 状态显示数值
        /// </summary>
        public void timeUpdate()
        {
            // time % 3 cycles 0, 1, 2, so the status shows one, two, then three dots.
            main.helpText.Text = "正在向服务器提交请求" + Getdoler(time % 3);
            time++;
            // The limit counts calls, so its length in seconds depends on how often timeUpdate is
            // called.
            if (bad || time > 1200)
            {
                // Stops the worker, unlocks the inputs and moves focus to the failed field before
                // clearing focusIndex.
                if (thread != null) thread.Abort();
                userCv(true);
                main.timer1.Stop();
                main.helpText.Text = "";
                if (focusIndex == 1) main.tbPhoneNumber.Focus();
                else  if(focusIndex == 2)   main.tbIdentifyCode.Focus();
                else if (focusIndex == 3) main.tbNickName.Focus();
                else if (focusIndex == 4)   main.tbPassword.Focus();
                else if (focusIndex == 5)   main.tbVerifyPassword.Focus();
                focusIndex = -1;
                main.timer2.Stop();
                // Setting second below 0 and running timer2Tick once ends the countdown now,
                // re-enabling the resend button and resetting second to 59.
                second = -1;
                timer2Tick();
            }
        }

        /// <summary>
        /// Maps 0, 1 and 2 to one, two and three dots; any other value gives four.
        /// </summary>
        private string Getdoler(int time) {
            if (time == 0) return ".";
            else if (time == 1) return "..";
            else if (time == 2) return "...";
            else return "....";
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        public void getVimage() {
            // Shares the thread field with the submit, so starting the fetch aborts a submit in
            // progress and vice versa.
            if (thread != null) thread.Abort();
            thread = new Thread(new ThreadStart(getVimageRun));
            thread.IsBackground = true;
            thread.Start();
        }
        public void getVimageRun() {
        }

        /// <summary>
        /// 得到验证码
        /// </summary>
        public Image getVerificationImage()
        {
            try
            {
                // On ret 1 the session_id is kept in the field and the image at img_url is
                // downloaded; any other ret, or any exception, gives null.
                Hashtable ht = WebClass.AllHashToString(WebClass.jsonToHash(WebClass.requestURL(WebClass.getBaseUrl() + "o_register_ask.php")));
                if ((String)ht["ret"] == "1")
                {
                    session_id = (String)ht["session_id"];
                    return ImageClass.getImageFromUrl((String)ht["img_url"]);
                }
                return null;
            }
            catch { return null; }
        }

        /// <summary>
        /// 检查图片二手机号码输入判断显示输入格式
        /// </summary>
        public Boolean tbPhoneNumberLeave()
        {
            // Same pattern as IsWrong's phone check; empty text also fails because the pattern
            // needs at least one digit.
            if (main.tbPhoneNumber.Text == null || !Regex.IsMatch(main.tbPhoneNumber.Text, @"^(-?\d+)(\.\d+)?$"))
                return false;
            else
                return true;
        }

        /// <summary>
        /// 检查验证码输入判断显示输入格式
        /// </summary>
        public Boolean tbIdentifyCodeLeave()
        {
            // Exactly four digits: 0123 passes, 123 and 12345 fail.
            if (!Regex.IsMatch(main.tbIdentifyCode.Text, "^\\d{4}$", RegexOptions.Compiled))
                return false;
            else
                return true;
        }

        /// <summary>
        /// 检查昵称输入判断显示输入格式
        /// </summary>
        public Boolean tbNickNameLeave()
        {
            // Same weighting as IsWrong: letters and digits count 1, other chars 2; true for sums
            // 3 to 15, so one Chinese character (2) fails and two (4) pass.
            int EnChar = 0;
            int Number = 0;
            int ChChar = 0;
            char[] temp = main.tbNickName.Text.ToArray();
            for (int i = 0; i < temp.Length; i++)
            {
                if (temp[i] >= 97 && temp[i] <= 122 || temp[i] >= 65 && temp[i] <= 90)
                {
                    EnChar += 1;
                }
                else if (temp[i] >= 48 && temp[i] <= 57)
                {
                    Number += 1;
                }
                else
                {
                    ChChar += 1;
                }
            }
            int Sum = EnChar + Number + (ChChar * 2);
            if (Sum < 3 || Sum > 15)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 检查输入密码  判断显示输入格式
        /// </summary>
        public Boolean tbPasswordLeave()
        {
            // Only the length is checked: four or more characters pass.
            if (main.tbPassword.Text.Length < 4)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 检查重复密码判断显示输入格式
        /// </summary>
        public Boolean tbVerifyPasswordLeave()
        {
            if (main.tbPassword.Text != main.tbVerifyPassword.Text)
                return false;
            else
                return true;
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        public void GetIdentifyCode()
        {
            try
            {
                // The submit button stays disabled unless the server confirms the code was sent;
                // on an exception it stays disabled.
                main.button1.Enabled = false;
                Object[] HexURL = WebClass.GetPutUrl("/interapi/sso/v1/user/get_vercode?");
                string sendURL = HexURL[0].ToString();
                string baseURL = HexURL[1].ToString();

                Hashtable ht = new Hashtable();
                // Only the phone number passes through StrToHex; mod and used are fixed values.
                ht["addr"] = WebClass.StrToHex(main.tbPhoneNumber.Text);
                ht["mod"] = "mobile";
                ht["used"] = "register";

                string sendAction = WebClass.GetPutAction(ht, sendURL);
                Hashtable all = WebClass.jsonToHash(Encoding.Default.GetString(RENVALOR.Utils.PutUrl(baseURL, Encoding.UTF8.GetBytes(sendAction))));

                // Success needs ret 1 and a non-empty data field, which is itself JSON and is
                // parsed again for status.
                if (all["ret"] != null && all["ret"].ToString() != "" && all["ret"].ToString() == "1" && all["data"] != null && all["data"].ToString() != "")
                {
                    Hashtable recv_all = WebClass.jsonToHash(all["data"].ToString());
                    if (recv_all["status"].ToString() == "1")
                    {
                        main.button1.Enabled = true;
                        main.btnGetCode.Enabled = false;
                        // status 1 locks the code button and starts timer2 for the resend
                        // countdown.
                        main.timer2.Start();
                    }
                    else
                    {
                        if (all["msg"] != null)
                        {
                            MessageBox.Show(all["msg"].ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("注册失败，请重新尝试注册。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                else
                {
                    // code -200 with a non-empty phone shows a phone format message. Otherwise the
                    // server msg is shown if present, and the existing-account message also keeps
                    // the submit button disabled. A reply with no code key throws and ends in the
                    // catch.
                    if (all["code"].ToString() == "-200" && (main.tbPhoneNumber.Text != null && main.tbPhoneNumber.Text != ""))
                    {
                        MessageBox.Show("手机号格式不正确。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        if (all["msg"] != null)
                        {
                            if (all["msg"].ToString() == "该账号已存在")
                            {
                                main.button1.Enabled = false;
                            }
                            MessageBox.Show(all["msg"].ToString(), "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show("注册失败，请重新尝试注册。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch
            {
                MessageBox.Show("验证码获取失败，请检查网络", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public void timer2Tick()
        {
            // Each call shows the remaining seconds and then decrements, so a full run shows 59
            // down to 0. On the next call second is below 0, so the timer stops, the label and
            // button reset, and second returns to 59.
            if (second < 0)
            {
                main.timer2.Stop();
                second = 59;
                main.btnGetCode.Text = "获取验证码";
                main.btnGetCode.Enabled = true;
            }
            else
            {
                main.btnGetCode.Text = "已发送(" + second + ")";
                second--;
            }
        }

    }
}
