/*
 * Edits the person-favour screen of a custom UI. The page finds or loads a CustomUIData of type
 * personFavour, then hands it, together with itself, to a FavourPage_F that draws the preview and
 * applies layout changes. The control, mouse, color and detail events are all forwarded to that
 * object. BuildEventCommands turns the stored PersonFavour into runtime data: it refills LoadEvent
 * with variable and string change commands, and ControlList with images, buttons, text items, a
 * value bar and a close button. Variable and string slots are found by name in the shared
 * TempVar.Pdata.GameVar and GameStr tables and appended when missing, so building changes those
 * tables. Loading must run before the checks, the build or any handler that uses the function
 * object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DataStructure;
using MelvoBex.Root;
using MelvoBex.Dialog._2;

namespace MelvoBex.Control.SystemData
{
    /// <summary>
    /// The editor controls are exposed as public fields so that code holding this page can read and
    /// set them. That includes the FavourPage_F that Loading builds with this page as its argument.
    /// </summary>
    public class FavourPage : UserControl
    {
        /// <summary>
        /// Created only in Loading from this page and the loaded data, so it is null before that
        /// call. picUI_Paint tests it for null because the preview can paint before Loading runs.
        /// </summary>
        FavourPage_F _function;
        /// <summary>
        /// The personFavour entry returned by GetPersonFavour. BuildEventCommands clears and
        /// refills its LoadEvent and ControlList in place.
        /// </summary>
        CustomUIData _favourUIData;
        /// <summary>
        /// Holds the details dialog only while btnDetail_Click shows it. The dialog is disposed and
        /// the field reset to null afterwards.
        /// </summary>
        FavoutDetailsWindow _currentWindow;
        private System.Windows.Forms.GroupBox groupBox3;
        /// <summary>
        /// The layout boxes come in pairs. The constructor routes each box to a FavourPage_F call
        /// that receives both values of its pair.
        /// </summary>
        public System.Windows.Forms.NumericUpDown nubFaceSelectX;
        public System.Windows.Forms.NumericUpDown nubFaceSelectY;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        public System.Windows.Forms.NumericUpDown nubColumnSpacing;
        public System.Windows.Forms.NumericUpDown nubRowSpacing;
        public System.Windows.Forms.NumericUpDown nudFaceColumnCount;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        public TextButton tbFavourDrogImage;
        public TextButton tbFavourBackImage;
        private System.Windows.Forms.GroupBox groupBox1;
        public System.Windows.Forms.NumericUpDown nudMaxFaceCount;
        public TextButton tbFaceImage;
        public TextButton tbExtractImage;
        public TextButton tbBgImage;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        public System.Windows.Forms.PictureBox picUI;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        public System.Windows.Forms.NumericUpDown nubFaceStartX;
        public System.Windows.Forms.NumericUpDown nubFaceStartY;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        public TextButton tbCloseButtonImage;
        private System.Windows.Forms.GroupBox groupBox6;
        public TextButton tbSelectFaceImage;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Button btnDetail;
        public System.Windows.Forms.PictureBox picFavourValueColor;
        public System.Windows.Forms.PictureBox picFavourNameColor;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label17;
        /// <summary>
        /// Designer component container, disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;


        /// <summary>
        /// InitializeComponent must run first, because the subscriptions below need the control
        /// instances it creates. The color swatches and the details button get their Click handlers
        /// inside InitializeComponent instead.
        /// </summary>
        public FavourPage()
        {
            this.InitializeComponent();
            // Each picker's TextSetOver is routed to a handler that passes the picker and its
            // ImageType to textOver.
            this.tbBgImage.TextSetOver += this.tbBgImage_TextSetOver;
            this.tbExtractImage.TextSetOver += this.tbExtractImage_TextSetOver;
            this.tbFaceImage.TextSetOver += this.tbFaceImage_TextSetOver;
            this.tbSelectFaceImage.TextSetOver += this.tbSelectFaceImage_TextSetOver;
            this.tbFavourBackImage.TextSetOver += this.tbFavourBackImage_TextSetOver;
            this.tbFavourDrogImage.TextSetOver += this.tbFavourDrogImage_TextSetOver;
            this.tbCloseButtonImage.TextSetOver += this.tbCloseButtonImage_TextSetOver;
            // Both boxes of a pair send the same call with both current values, so changing either
            // one re-applies the pair as a whole.
            this.nudMaxFaceCount.ValueChanged += this.nudMaxFaceCount_ValueChanged;
            this.nudFaceColumnCount.ValueChanged += this.nudFaceColumnCount_ValueChanged;
            this.nubRowSpacing.ValueChanged += this.nubRowSpacing_ValueChanged;
            this.nubColumnSpacing.ValueChanged += this.nubColumnSpacing_ValueChanged;
            this.nubFaceStartX.ValueChanged += this.nubFaceStartX_ValueChanged;
            this.nubFaceStartY.ValueChanged += this.nubFaceStartY_ValueChanged;
            this.nubFaceSelectX.ValueChanged += this.nubFaceSelectX_ValueChanged;
            this.nubFaceSelectY.ValueChanged += this.nubFaceSelectY_ValueChanged;
            // The preview box's painting and mouse input are all handed to the function object.
            this.picUI.Paint += this.picUI_Paint;
            this.picUI.MouseDown += this.picUI_MouseDown;
            this.picUI.MouseMove += this.picUI_MouseMove;
            this.picUI.MouseUp += this.picUI_MouseUp;
        }

        /// <summary>
        /// the UI should called this function after set this page parent;
        /// </summary>
        public void Loading()
        {
            // A disabled page returns at once and keeps _function unset. When GetPersonFavour
            // yields null, the page is disabled, and the function object is then built and
            // initialised with that null data.
            if (!base.Enabled)
                return;
            this._favourUIData = GetPersonFavour();
            if (this._favourUIData == null)
                base.Enabled = false;
            this._function = new FavourPage_F(this, this._favourUIData);
            this._function.Init();
        }

        /// <summary>
        /// check the face button parameters, must called after loading();
        /// </summary>
        /// <returns>if user parameters not right,return false;</returns>
        public bool CheckFaceButton()
        {
            // Delegates to CheckButton for the face-button picker. This needs Loading to have set
            // _function, otherwise the call throws a NullReferenceException.
            return this._function.CheckButton(this.tbFaceImage);
        }
        /// <summary>
        /// check the close button parameters, must called after loading();
        /// </summary>
        /// <returns>if user parameters not right,return false;</returns>
        public bool CheckCloseButton()
        {
            // Same check as CheckFaceButton, applied to the close-button picker.
            return this._function.CheckButton(this.tbCloseButtonImage);
        }
        /// <summary>
        ///  check the favour value parameters
        /// </summary>
        /// <returns></returns>
        public bool CheckFavourValue()
        {
            // Both bar images must pass. Because of &&, the drag-image check is skipped when the
            // back-image check already returns false.
            return this._function.CheckFavourValue(this.tbFavourBackImage) && this._function.CheckFavourValue(this.tbFavourDrogImage);
        }
        /// <summary>
        /// Build the infomations to be favourPage;
        /// </summary>
        public void BuildEventCommands()
        {
            // Without loaded data or a PsnFavour, nothing is rebuilt, and LoadEvent and
            // ControlList keep their previous content.
            if (this._favourUIData == null || this._favourUIData.PsnFavour == null)
                return;

            // The lists are cleared only inside this branch, so a null or empty person list leaves
            // them untouched. The code below also reads PersonFavoutList[0], which this check
            // keeps in range.
            if (this._favourUIData.PsnFavour.PersonFavoutList != null && this._favourUIData.PsnFavour.PersonFavoutList.Count > 0)
            {
                // Name fragments matched with Contains against table entry names. The parameter
                // builders called below use the same literals and append an entry when none
                // matches, so the later searches here find those entries.
                string pers_value = "好感度当前值";
                string face_x = "选中标识X";
                string face_y = "选中标识Y";
                string face_extract_path = "好感界面选中标识";
                string face_value_string = "好感度值显示";
                string face_head = "当前立绘名称";
                // Each index stays 0 when its search finds nothing, so a missing entry would point
                // at slot 0 of its table.
                int pers_value_index = 0;
                int face_x_index = 0;
                int face_y_index = 0;
                int face_extract_index = 0;
                int face_value_string_index = 0;
                int face_head_index = 0;
                // Builds one name string per person plus the max-value command. This can append
                // strings to GameStr.Data, which shifts no existing index but grows the table
                // before the searches below.
                UIEventParameters faceParam = this.GetUIFaceEventParameters(this._favourUIData.PsnFavour.PersonFavoutList);
                //first generate the event lists
                this._favourUIData.LoadEvent.Clear();
                //display 2 name to value;
                for (int i = 0; i < faceParam.FaceShowNameList.Count; i++)
                {
                    // Every eventID215_changeStrV command takes two parameters, the string index
                    // and the text. Here the text is person i's name.
                    string[] tmp_parameters = new string[2] { faceParam.FaceShowNameList[i].Index.ToString(), faceParam.FaceShowNameList[i].Value };
                    EventCommand tmp_command = new EventCommand(EventCommand.EventID.eventID215_changeStrV, 0, tmp_parameters);
                    this._favourUIData.LoadEvent.Add(tmp_command);
                }
                //max face value
                string[] tmp_p_0 = new string[6] {
                    faceParam.FavourMaxValue.Index.ToString(),
                    faceParam.FavourMaxValue.OperatorID.ToString(),
                    faceParam.FavourMaxValue.OperatorData.ToString(),
                    faceParam.FavourMaxValue.Value.ToString(),
                    faceParam.FavourMaxValue.Message,
                    faceParam.FavourMaxValue.Tag.ToString()
                };
                // Every eventID207_changeVarValue command takes six parameters in the order Index,
                // OperatorID, OperatorData, Value, Message, Tag. This one writes 100 into the var
                // at the parsed max number minus one.
                EventCommand tmp_c_0 = new EventCommand(EventCommand.EventID.eventID207_changeVarValue, 0, tmp_p_0);
                this._favourUIData.LoadEvent.Add(tmp_c_0);
                //save select flag
                CtrlEventParameters extractParam = this.GetUIExtractShowEventParameter(this._favourUIData.PsnFavour);
                // extractParam describes the first person and is built before componentParams.
                // Both calls append the select-flag vars and the path, show, value and name
                // strings when they are missing, which the name searches further down rely on.
                List<CtrlEventParameters> componentParams = this.GetComponentEventParameters(this._favourUIData.PsnFavour);
                string[] tmp_p_1 = new string[6] {
                    extractParam.SelectFlagX.Index.ToString(),
                    extractParam.SelectFlagX.OperatorID.ToString(),
                    extractParam.SelectFlagX.OperatorData.ToString(),
                    extractParam.SelectFlagX.Value.ToString(),
                    extractParam.SelectFlagX.Message,
                    extractParam.SelectFlagX.Tag.ToString()
                };
                // Sets the select-flag X var to the SelectImage X position, taken unchanged.
                EventCommand tmp_c_1 = new EventCommand(EventCommand.EventID.eventID207_changeVarValue, 0, tmp_p_1);
                this._favourUIData.LoadEvent.Add(tmp_c_1);

                string[] tmp_p_2 = new string[6] {
                    extractParam.SelectFlagY.Index.ToString(),
                    extractParam.SelectFlagY.OperatorID.ToString(),
                    extractParam.SelectFlagY.OperatorData.ToString(),
                    extractParam.SelectFlagY.Value.ToString(),
                    extractParam.SelectFlagY.Message,
                    extractParam.SelectFlagY.Tag.ToString()
                };
                // Sets the select-flag Y var to the SelectImage Y position, the same way as X.
                EventCommand tmp_c_2 = new EventCommand(EventCommand.EventID.eventID207_changeVarValue, 0, tmp_p_2);
                this._favourUIData.LoadEvent.Add(tmp_c_2);
                //data info
                string[] tmp_p_3 = new string[2] { extractParam.SelectFlagInfo.Index.ToString(), extractParam.SelectFlagInfo.Value == "\\" ? string.Empty : extractParam.SelectFlagInfo.Value };
                EventCommand tmp_c_3 = new EventCommand(EventCommand.EventID.eventID215_changeStrV, 0, tmp_p_3);
                this._favourUIData.LoadEvent.Add(tmp_c_3);

                // The extract-show string gets the first person's extract image path, with the
                // same backslash rule.
                string[] tmp_p_4 = new string[2] { extractParam.ExtractShowInfo.Index.ToString(), extractParam.ExtractShowInfo.Value == "\\" ? string.Empty : extractParam.ExtractShowInfo.Value };
                EventCommand tmp_c_4 = new EventCommand(EventCommand.EventID.eventID215_changeStrV, 0, tmp_p_4);
                this._favourUIData.LoadEvent.Add(tmp_c_4);

                //current value
                string[] tmp_p_5 = new string[6] {
                    extractParam.CurrentFavourValue.Index.ToString(),
                    extractParam.CurrentFavourValue.OperatorID.ToString(),
                    extractParam.CurrentFavourValue.OperatorData.ToString(),
                    extractParam.CurrentFavourValue.Value.ToString(),
                    extractParam.CurrentFavourValue.Message,
                    extractParam.CurrentFavourValue.Tag.ToString()
                };
                // Writes the first person's current value, parsed as the number before the colon
                // minus one, into the current-value var.
                EventCommand tmp_c_5 = new EventCommand(EventCommand.EventID.eventID207_changeVarValue, 0, tmp_p_5);
                this._favourUIData.LoadEvent.Add(tmp_c_5);
                //favour value
                string[] tmp_p_6 = new string[2] { extractParam.FavourValueShow.Index.ToString(), extractParam.FavourValueShow.Value };
                EventCommand tmp_c_6 = new EventCommand(EventCommand.EventID.eventID215_changeStrV, 0, tmp_p_6);
                // The value text holds placeholders for the current-value var and the max; see
                // GetUIExtractShowEventParameter.
                this._favourUIData.LoadEvent.Add(tmp_c_6);

                string[] tmp_p_7 = new string[2] { extractParam.CurrentExtractName.Index.ToString(), extractParam.CurrentExtractName.Value };
                EventCommand tmp_c_7 = new EventCommand(EventCommand.EventID.eventID215_changeStrV, 0, tmp_p_7);
                // The name text references the first person's name string through a \t[...]
                // placeholder.
                this._favourUIData.LoadEvent.Add(tmp_c_7);
                // From here ControlList is rebuilt in a fixed order: three images, face buttons, a
                // helper image, face images, names, an optional value bar, value text, name text,
                // and finally the close button.
                this._favourUIData.ControlList.Clear();
                //fist 3 image
                this._favourUIData.ControlList.Add(this.GetImageComponent(FileClass.getSubFileName("\\" + this._favourUIData.PsnFavour.BackImage.ImagePath)
                    , false, this._favourUIData.PsnFavour.BackImage.X, this._favourUIData.PsnFavour.BackImage.Y));

                // Only this second image is flagged to take its path from a string.
                // GetImageComponent points it at the first string whose name holds the
                // extract-show fragment.
                this._favourUIData.ControlList.Add(this.GetImageComponent(FileClass.getSubFileName("\\" + this._favourUIData.PsnFavour.ExtractImage.ImagePath)
                    , true, this._favourUIData.PsnFavour.ExtractImage.X, this._favourUIData.PsnFavour.ExtractImage.Y));

                // The extract back image is placed as a plain image here and used again below as
                // the back of the value bar.
                this._favourUIData.ControlList.Add(this.GetImageComponent(FileClass.getSubFileName("\\" + this._favourUIData.PsnFavour.ExtractBackImage.ImagePath)
                    , false, this._favourUIData.PsnFavour.ExtractBackImage.X, this._favourUIData.PsnFavour.ExtractBackImage.Y));
                //buttons
                for (int i = 0; i < this._favourUIData.PsnFavour.FaceImageList.Count; i++)
                {
                    // Button i gets componentParams[i], so its click events select person i.
                    // FaceImageList[i] supplies the button index and position.
                    this._favourUIData.ControlList.Add(this.GetButtonComponent(componentParams[i], this._favourUIData.PsnFavour.FaceImageList[i].Index
                        , this._favourUIData.PsnFavour.FaceImageList[i].X, this._favourUIData.PsnFavour.FaceImageList[i].Y));
                }
                // Finds the string holding the select-flag path. Its existence is ensured by the
                // extractParam call above.
                for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains(face_extract_path))
                    {
                        face_extract_index = i;
                        break;
                    }
                }
                // Finds the select-flag X var by first name match.
                for (int i = 0; i < TempVar.Pdata.GameVar.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameVar.Data[i].Name.Contains(face_x))
                    {
                        face_x_index = i;
                        break;
                    }
                }
                // Finds the select-flag Y var by first name match.
                for (int i = 0; i < TempVar.Pdata.GameVar.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameVar.Data[i].Name.Contains(face_y))
                    {
                        face_y_index = i;
                        break;
                    }
                }
                //add temp control,used to reset extract path var
                CustomUIItem tmp_ctrl = new CustomUIItem(CustomUIItem.controlType.image);
                // In this helper image, StringIndex, X and Y hold table indexes rather than pixel
                // positions. IsUserString and IsUserVar mark them as such.
                tmp_ctrl.IsUserString = true;
                tmp_ctrl.IsUserVar = true;
                tmp_ctrl.StringIndex = face_extract_index;
                tmp_ctrl.X = face_x_index;
                tmp_ctrl.Y = face_y_index;

                this._favourUIData.ControlList.Add(tmp_ctrl);
                //faces image
                for (int i = 0; i < this._favourUIData.PsnFavour.FaceShowList.Count; i++)
                {
                    // One image per FaceShowList entry, each with its own path and position.
                    this._favourUIData.ControlList.Add(this.GetImageComponent(FileClass.getSubFileName("\\" + this._favourUIData.PsnFavour.FaceShowList[i].ImagePath), false
                        , this._favourUIData.PsnFavour.FaceShowList[i].X, this._favourUIData.PsnFavour.FaceShowList[i].Y));
                }
                //faces name
                for (int i = 0; i < this._favourUIData.PsnFavour.PersonFavoutList.Count; i++)
                {
                    // Name i is drawn from the string at FaceShowNameList[i].Index, placed by
                    // FaceNameList[i]. Its color text is elements 1 to 3 joined by commas, so
                    // NameColor {x, 10, 20, 30} gives "10,20,30" and element 0 is not used.
                    this._favourUIData.ControlList.Add(this.GetStringComponent(faceParam.FaceShowNameList[i].Index, string.Format("{0},{1},{2}"
                        , this._favourUIData.PsnFavour.PersonFavoutList[i].NameColor[1]
                        , this._favourUIData.PsnFavour.PersonFavoutList[i].NameColor[2]
                        , this._favourUIData.PsnFavour.PersonFavoutList[i].NameColor[3]), this._favourUIData.PsnFavour.FaceNameList[i].X, this._favourUIData.PsnFavour.FaceNameList[i].Y));
                }
                //get a static max value just display only, need of 2 value
                int static_max_value = 0;
                // The value bar is added only when the text before the first colon of the first
                // person's MaxFavoutValue parses as an int. For "8:abc", the bar gets MaxVar 7,
                // the same zero-based var index that FavourMaxValue writes 100 into.
                if (int.TryParse(this._favourUIData.PsnFavour.PersonFavoutList[0].MaxFavoutValue.Split(':')[0], out static_max_value))
                {
                    //ready the var for display
                    for (int i = 0; i < TempVar.Pdata.GameVar.Data.Count; i++)
                    {
                        // Finds the current-value var, which the bar uses as its Index.
                        if (TempVar.Pdata.GameVar.Data[i].Name.Contains(pers_value))
                        {
                            pers_value_index = i;
                            break;
                        }
                    }
                    // The bar pairs the extract back image with the drag image and takes the
                    // extract back image's position.
                    this._favourUIData.ControlList.Add(this.GetValueComponent(FileClass.getSubFileName("\\" + this._favourUIData.PsnFavour.ExtractBackImage.ImagePath)
                        , FileClass.getSubFileName("\\" + this._favourUIData.PsnFavour.ExtractDrogImage.ImagePath), pers_value_index, static_max_value - 1
                        , this._favourUIData.PsnFavour.ExtractBackImage.X, this._favourUIData.PsnFavour.ExtractBackImage.Y));
                }
                //str favout value
                for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    // Finds the string that the value text is written into, so the text item below
                    // displays it.
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains(face_value_string))
                    {
                        face_value_string_index = i;
                        break;
                    }
                }
                // The value text uses FavourValueColor elements 1 to 3, formatted like the name
                // colors.
                this._favourUIData.ControlList.Add(this.GetStringComponent(face_value_string_index, string.Format("{0},{1},{2}", this._favourUIData.PsnFavour.FavourValueColor[1]
                    , this._favourUIData.PsnFavour.FavourValueColor[2], this._favourUIData.PsnFavour.FavourValueColor[3])
                    , this._favourUIData.PsnFavour.ExtractFavourValue.X, this._favourUIData.PsnFavour.ExtractFavourValue.Y));
                //str name
                for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    // Finds the string that receives the current name text.
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains(face_head))
                    {
                        face_head_index = i;
                        break;
                    }
                }

                // The current name text is placed at ExtractName with FavourNameColor elements 1
                // to 3.
                this._favourUIData.ControlList.Add(this.GetStringComponent(face_head_index, string.Format("{0},{1},{2}", this._favourUIData.PsnFavour.FavourNameColor[1]
                    , this._favourUIData.PsnFavour.FavourNameColor[2], this._favourUIData.PsnFavour.FavourNameColor[3])
                    , this._favourUIData.PsnFavour.ExtractName.X, this._favourUIData.PsnFavour.ExtractName.Y));
                //close button
                CustomUIItem tmp_ctrl_1 = new CustomUIItem(CustomUIItem.controlType.button);
                tmp_ctrl_1.Index = this._favourUIData.PsnFavour.CloseButtonImage.Index;
                tmp_ctrl_1.X = this._favourUIData.PsnFavour.CloseButtonImage.X;
                tmp_ctrl_1.Y = this._favourUIData.PsnFavour.CloseButtonImage.Y;
                string[] tmp_p_8 = new string[1] { string.Empty };
                // The close button carries one eventID151_backToNormalUI command with a single
                // empty parameter. It takes its index and position from CloseButtonImage.
                EventCommand tmp_c_8 = new EventCommand(EventCommand.EventID.eventID151_backToNormalUI, 0, tmp_p_8);
                tmp_ctrl_1.EventList.Add(tmp_c_8);
                this._favourUIData.ControlList.Add(tmp_ctrl_1);
            }
        }
        /// <summary>
        /// get image, NOTE:the image usually used as background,so, the defalut postion is (0,0);
        /// </summary>
        /// <param name="path">image path, can be empty;</param>
        /// <param name="isUseString">whether the image path can be replaced by string</param>
        /// <returns></returns>
        CustomUIItem GetImageComponent(string path = "", bool isUseString = false, int x = 0, int y = 0)
        {
            // With the defaults, the item has an empty path at (0,0). IsUserVar is always false
            // here, unlike the helper image built in BuildEventCommands.
            CustomUIItem img_ctrl = new CustomUIItem(CustomUIItem.controlType.image);
            // A value of just a backslash is stored as an empty path. Callers prefix a backslash
            // before calling getSubFileName, which is where such a value comes from.
            img_ctrl.ImagePath1 = path == "\\" ? string.Empty : path;
            img_ctrl.IsUserString = isUseString;
            img_ctrl.IsUserVar = false;
            img_ctrl.X = x;
            img_ctrl.Y = y;
            if (isUseString)
            {
                // StringIndex takes the first string whose name contains the extract-show
                // fragment. If none matches, it keeps the value CustomUIItem starts with.
                for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains("好感立绘显示"))
                    {
                        img_ctrl.StringIndex = i;
                        break;
                    }
                }
            }
            return img_ctrl;
        }
        /// <summary>
        /// get string.NOTE: must sure the index is right;
        /// </summary>
        /// <param name="index">index of the string</param>
        /// <param name="color">the font color of string</param>
        /// <param name="x">target X</param>
        /// <param name="y">target Y</param>
        /// <returns></returns>
        CustomUIItem GetStringComponent(int index, string color, int x = 0, int y = 0)
        {
            // Nothing checks the index here, so the caller must pass an existing GameStr index.
            // Color is the comma-joined text that BuildEventCommands builds.
            CustomUIItem str_ctrl = new CustomUIItem(CustomUIItem.controlType.字符串);
            str_ctrl.Index = index;
            str_ctrl.X = x;
            str_ctrl.Y = y;
            str_ctrl.Color = color;
            return str_ctrl;
        }
        /// <summary>
        /// the value component, display value between var and var+value
        /// </summary>
        /// <param name="path1">background path. NOTE:will be fixed to left up</param>
        /// <param name="path2">drog path</param>
        /// <param name="currentIndex"></param>
        /// <param name="maxIndex"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        CustomUIItem GetValueComponent(string path1, string path2, int currentIndex, int maxIndex, int x = 0, int y = 0)
        {
            // Both indexes are var positions. BuildEventCommands passes the current-value var as
            // currentIndex and the parsed max minus one as maxIndex.
            CustomUIItem val_ctrl = new CustomUIItem(CustomUIItem.controlType.valueBar);
            // Backslash-only paths are stored as empty, as in GetImageComponent.
            val_ctrl.ImagePath1 = path1 == "\\" ? string.Empty : path1;
            val_ctrl.ImagePath2 = path2 == "\\" ? string.Empty : path2;
            val_ctrl.Index = currentIndex;
            val_ctrl.MaxVar = maxIndex;
            val_ctrl.X = x;
            val_ctrl.Y = y;
            return val_ctrl;
        }
        /// <summary>
        /// button, not same as the others,and in some times we must check the image range
        /// </summary>
        /// <param name="param"></param>
        /// <param name="index"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        CustomUIItem GetButtonComponent(CtrlEventParameters param, int index, int x = 0, int y = 0)
        {
            // The click events follow the same order as the select part of LoadEvent: X, Y, select
            // path, extract-show path, current value, value text, name text. Pressing a face
            // button therefore writes the same slots that the load events fill for the first
            // person.
            CustomUIItem cust_button = new CustomUIItem(CustomUIItem.controlType.button);
            cust_button.Index = index;
            cust_button.X = x;
            cust_button.Y = y;
            //x y
            //更新好感界面上的信息
            string[] tmp_p_0 = new string[6] {
                    param.SelectFlagX.Index.ToString(),
                    param.SelectFlagX.OperatorID.ToString(),
                    param.SelectFlagX.OperatorData.ToString(),
                    param.SelectFlagX.Value.ToString(),
                    param.SelectFlagX.Message,
                    param.SelectFlagX.Tag.ToString()
                };
            EventCommand tmp_c_0 = new EventCommand(EventCommand.EventID.eventID207_changeVarValue, 0, tmp_p_0);
            cust_button.EventList.Add(tmp_c_0);

            string[] tmp_p_1 = new string[6] {
                    param.SelectFlagY.Index.ToString(),
                    param.SelectFlagY.OperatorID.ToString(),
                    param.SelectFlagY.OperatorData.ToString(),
                    param.SelectFlagY.Value.ToString(),
                    param.SelectFlagY.Message,
                    param.SelectFlagY.Tag.ToString()
                };
            EventCommand tmp_c_1 = new EventCommand(EventCommand.EventID.eventID207_changeVarValue, 0, tmp_p_1);
            cust_button.EventList.Add(tmp_c_1);
            //str
            string[] tmp_p_2 = new string[2] { param.SelectFlagInfo.Index.ToString(), param.SelectFlagInfo.Value };
            EventCommand tmp_c_2 = new EventCommand(EventCommand.EventID.eventID215_changeStrV, 0, tmp_p_2);
            cust_button.EventList.Add(tmp_c_2);
            //显示
            string[] tmp_p_3 = new string[2] { param.ExtractShowInfo.Index.ToString(), param.ExtractShowInfo.Value == "\\" ? string.Empty : param.ExtractShowInfo.Value };
            EventCommand tmp_c_3 = new EventCommand(EventCommand.EventID.eventID215_changeStrV, 0, tmp_p_3);
            cust_button.EventList.Add(tmp_c_3);
            //变量
            string[] tmp_p_4 = new string[6] {
                    param.CurrentFavourValue.Index.ToString(),
                    param.CurrentFavourValue.OperatorID.ToString(),
                    param.CurrentFavourValue.OperatorData.ToString(),
                    param.CurrentFavourValue.Value.ToString(),
                    param.CurrentFavourValue.Message,
                    param.CurrentFavourValue.Tag.ToString()
                };
            EventCommand tmp_c_4 = new EventCommand(EventCommand.EventID.eventID207_changeVarValue, 0, tmp_p_4);
            cust_button.EventList.Add(tmp_c_4);
            //好感值显示
            string[] tmp_p_5 = new string[2] { param.FavourValueShow.Index.ToString(), param.FavourValueShow.Value };
            EventCommand tmp_c_5 = new EventCommand(EventCommand.EventID.eventID215_changeStrV, 0, tmp_p_5);
            cust_button.EventList.Add(tmp_c_5);
            //名称显示
            string[] tmp_p_6 = new string[2] { param.CurrentExtractName.Index.ToString(), param.CurrentExtractName.Value };
            EventCommand tmp_c_6 = new EventCommand(EventCommand.EventID.eventID215_changeStrV, 0, tmp_p_6);
            cust_button.EventList.Add(tmp_c_6);
            return cust_button;
        }
        /// <summary>
        /// get description of button event parameters
        /// </summary>
        /// <param name="personFavourList"></param>
        /// <returns></returns>
        UIEventParameters GetUIFaceEventParameters(List<PersonFavourItem> personFavourList)
        {
            // Called only from BuildEventCommands with a non-empty list; personFavourList[0] is
            // read unconditionally further down. Every string whose name contains face_name is
            // reused in list order and paired with a person by position. When GameStr.Data is null,
            // the whole block is skipped and FaceShowNameList stays empty.
            UIEventParameters upd_Parameters = new UIEventParameters();
            // Name strings are matched by this fragment. New ones are named with it plus a
            // one-based number.
            string face_name = "好感人物名称";
            int static_max_value = 0;
            // The fixed value written into the max-value var by the command built below.
            int extract_max_value = 100;
            //if the str is existed, then get the value; else create new string;
            if (TempVar.Pdata.GameStr.Data != null)
            {
                for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains(face_name))
                    {
                        upd_Parameters.FaceShowNameList.Add(new StringEventCommandParameter(i, TempVar.Pdata.GameStr.Data[i].Value));
                    }
                }
                //according to the count of the value
                if (upd_Parameters.FaceShowNameList.Count == 0)
                {
                    // When no name string exists, one is appended per person, numbered from 1.
                    // Each is addressed by its new position at the end of the table.
                    for (int i = 0; i < personFavourList.Count; i++)
                    {
                        TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, face_name + (i + 1).ToString()));
                        upd_Parameters.FaceShowNameList.Add(new StringEventCommandParameter(TempVar.Pdata.GameStr.Data.Count - 1, personFavourList[i].Name));
                    }
                }
                else
                {
                    // Strings and persons are paired by position. With 3 strings and 5 persons,
                    // the 3 are relabelled and entries numbered 4 and 5 are appended. With 5
                    // strings and 3 persons, the last 2 are dropped from the returned list only,
                    // and their table entries stay.
                    if (upd_Parameters.FaceShowNameList.Count == personFavourList.Count)
                    {
                        for (int i = 0; i < upd_Parameters.FaceShowNameList.Count; i++)
                        {
                            upd_Parameters.FaceShowNameList[i].Value = personFavourList[i].Name;
                        }
                    }
                    else if (upd_Parameters.FaceShowNameList.Count < personFavourList.Count)
                    {
                        for (int i = 0; i < upd_Parameters.FaceShowNameList.Count; i++)
                        {
                            upd_Parameters.FaceShowNameList[i].Value = personFavourList[i].Name;
                        }
                        for (int i = upd_Parameters.FaceShowNameList.Count; i < personFavourList.Count; i++)
                        {
                            TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, face_name + (i + 1).ToString()));
                            upd_Parameters.FaceShowNameList.Add(new StringEventCommandParameter(TempVar.Pdata.GameStr.Data.Count - 1, personFavourList[i].Name));
                        }

                    }
                    else if (upd_Parameters.FaceShowNameList.Count > personFavourList.Count)
                    {
                        while (upd_Parameters.FaceShowNameList.Count > personFavourList.Count)
                        {
                            upd_Parameters.FaceShowNameList.RemoveAt(upd_Parameters.FaceShowNameList.Count - 1);
                        }
                        for (int i = 0; i < upd_Parameters.FaceShowNameList.Count; i++)
                        {
                            upd_Parameters.FaceShowNameList[i].Value = personFavourList[i].Name;
                        }
                    }
                }
            }
            //get static max value
            if (!int.TryParse(personFavourList[0].MaxFavoutValue.Split(':')[0], out static_max_value))
                static_max_value = 0;
            upd_Parameters.FavourMaxValue.Index = static_max_value - 1;
            upd_Parameters.FavourMaxValue.OperatorID = 0;
            upd_Parameters.FavourMaxValue.OperatorData = 0;
            upd_Parameters.FavourMaxValue.Value = extract_max_value;
            // The message combines the raw max text and the fixed 100.
            upd_Parameters.FavourMaxValue.Message = string.Format("[{0}] = {1}", personFavourList[0].MaxFavoutValue, extract_max_value);
            upd_Parameters.FavourMaxValue.Tag = 0;

            return upd_Parameters;
        }
        /// <summary>
        /// get description of extract show event parameters
        /// </summary>
        /// <param name="currentFavourInfo"></param>
        /// <returns></returns>
        CtrlEventParameters GetUIExtractShowEventParameter(PersonFavour currentFavourInfo)
        {
            //create 2 var to save the select flag info;
            CtrlEventParameters ctrl_state = new CtrlEventParameters();
            // Each block below finds the first entry whose name contains one fragment, or appends
            // a new one and takes its index. isGetSelectX and tmp_index are reset between blocks
            // so that one search's result does not carry into the next.
            string str_face_x = "选中标识X";
            string str_face_y = "选中标识Y";
            string str_favour_value = "好感度当前值";
            string str_face_path = "好感界面选中标识";
            string str_face_show = "好感立绘显示";
            string str_face_value_show = "好感度值显示";
            string static_extract_name = "当前立绘名称";
            string static_face_name = "好感人物名称";
            int favour_current_value = 0;
            int value_max_index = 0;
            int favour_max_value = 0;
            bool isGetSelectX = false;
            int tmp_index = 0;
            //data
            for (int i = 0; i < TempVar.Pdata.GameVar.Data.Count; i++)
            {
                if (TempVar.Pdata.GameVar.Data[i].Name.Contains(str_face_x))
                {
                    tmp_index = i;
                    isGetSelectX = true;
                    break;
                }
            }
            //create a new
            if (!isGetSelectX)
            {
                // New select-flag vars start at 0 and take the last position of GameVar.Data.
                TempVar.Pdata.GameVar.Data.Add(new GameVar.var(0, str_face_x));
                tmp_index = TempVar.Pdata.GameVar.Data.Count - 1;
            }
            ctrl_state.SelectFlagX.Index = tmp_index;
            ctrl_state.SelectFlagX.OperatorID = 0;
            ctrl_state.SelectFlagX.OperatorData = 0;
            // X and Y take the SelectImage position unchanged. The per-button version in
            // GetComponentEventParameters subtracts one from the face button position instead.
            ctrl_state.SelectFlagX.Value = currentFavourInfo.SelectImage.X;
            ctrl_state.SelectFlagX.Message = string.Format("[{0}] = {1}", str_face_x, currentFavourInfo.SelectImage.X);
            ctrl_state.SelectFlagX.Tag = 0;
            //clear
            isGetSelectX = false;
            tmp_index = 0;

            for (int i = 0; i < TempVar.Pdata.GameVar.Data.Count; i++)
            {
                if (TempVar.Pdata.GameVar.Data[i].Name.Contains(str_face_y))
                {
                    tmp_index = i;
                    isGetSelectX = true;
                    break;
                }
            }
            //create a new
            if (!isGetSelectX)
            {
                TempVar.Pdata.GameVar.Data.Add(new GameVar.var(0, str_face_y));
                tmp_index = TempVar.Pdata.GameVar.Data.Count - 1;
            }
            ctrl_state.SelectFlagY.Index = tmp_index;
            ctrl_state.SelectFlagY.OperatorID = 0;
            ctrl_state.SelectFlagY.OperatorData = 0;
            ctrl_state.SelectFlagY.Value = currentFavourInfo.SelectImage.Y;
            ctrl_state.SelectFlagY.Message = string.Format("[{0}] = {1}", str_face_y, currentFavourInfo.SelectImage.Y);
            ctrl_state.SelectFlagY.Tag = 0;
            //string data
            isGetSelectX = false;
            tmp_index = 0;

            for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
            {
                if (TempVar.Pdata.GameStr.Data[i].Name.Contains(str_face_path))
                {
                    tmp_index = i;
                    isGetSelectX = true;
                    break;
                }
            }
            //create a new
            if (!isGetSelectX)
            {
                TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, str_face_path));
                tmp_index = TempVar.Pdata.GameStr.Data.Count - 1;
            }
            ctrl_state.SelectFlagInfo.Index = tmp_index;
            // The path string gets the select image path with a leading backslash passed through
            // getSubFileName.
            ctrl_state.SelectFlagInfo.Value = FileClass.getSubFileName("\\" + currentFavourInfo.SelectImage.ImagePath);
            //extract show
            isGetSelectX = false;
            tmp_index = 0;

            for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
            {
                if (TempVar.Pdata.GameStr.Data[i].Name.Contains(str_face_show))
                {
                    tmp_index = i;
                    isGetSelectX = true;
                    break;
                }
            }
            //create a new
            if (!isGetSelectX)
            {
                TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, str_face_show));
                tmp_index = TempVar.Pdata.GameStr.Data.Count - 1;
            }
            ctrl_state.ExtractShowInfo.Index = tmp_index;
            // Only the first person's extract image is used, so the load state starts on person 0.
            ctrl_state.ExtractShowInfo.Value = FileClass.getSubFileName("\\" + currentFavourInfo.PersonFavoutList[0].ExtractImage.ImagePath);

            //a favour value var
            isGetSelectX = false;
            tmp_index = 0;
            // Parsed like the max: the text before the first colon. "4:abc" gives Value 3 with
            // OperatorData 1, and a text that does not parse gives 0 and so Value -1.
            if (!int.TryParse(currentFavourInfo.PersonFavoutList[0].CurrentFavoutValue.Split(':')[0], out favour_current_value))
                favour_current_value = 0;
            for (int i = 0; i < TempVar.Pdata.GameVar.Data.Count; i++)
            {
                if (TempVar.Pdata.GameVar.Data[i].Name.Contains(str_favour_value))
                {
                    tmp_index = i;
                    isGetSelectX = true;
                    break;
                }
            }
            //create a new
            if (!isGetSelectX)
            {
                TempVar.Pdata.GameVar.Data.Add(new GameVar.var(0, str_favour_value));
                tmp_index = TempVar.Pdata.GameVar.Data.Count - 1;
            }
            ctrl_state.CurrentFavourValue.Index = tmp_index;
            ctrl_state.CurrentFavourValue.OperatorID = 0;
            ctrl_state.CurrentFavourValue.OperatorData = 1;
            ctrl_state.CurrentFavourValue.Value = favour_current_value - 1;
            // The message keeps the raw CurrentFavoutValue text rather than the parsed number.
            ctrl_state.CurrentFavourValue.Message = string.Format("[{0}] = 数值[{1}]", str_favour_value, currentFavourInfo.PersonFavoutList[0].CurrentFavoutValue);
            ctrl_state.CurrentFavourValue.Tag = 0;
            //clear
            isGetSelectX = false;
            tmp_index = 0;

            // The max is used as parsed, without the minus one applied elsewhere, because it only
            // appears in the display text.
            if (!int.TryParse(currentFavourInfo.PersonFavoutList[0].MaxFavoutValue.Split(':')[0], out favour_max_value))
                favour_max_value = 0;

            // Searches for the current-value var again. The block above guarantees it exists, so
            // value_max_index equals the index used for CurrentFavourValue.
            for (int i = 0; i < TempVar.Pdata.GameVar.Data.Count; i++)
            {
                if (TempVar.Pdata.GameVar.Data[i].Name.Contains(str_favour_value))
                {
                    value_max_index = i;
                    break;
                }
            }

            for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
            {
                if (TempVar.Pdata.GameStr.Data[i].Name.Contains(str_face_value_show))
                {
                    tmp_index = i;
                    isGetSelectX = true;
                    break;
                }
            }
            //create a new
            if (!isGetSelectX)
            {
                TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, str_face_value_show));
                tmp_index = TempVar.Pdata.GameStr.Data.Count - 1;
            }
            ctrl_state.FavourValueShow.Index = tmp_index;
            //x y max value
            ctrl_state.FavourValueShow.Value = string.Format("\\v[{0}]/\\v[{1}]", value_max_index + 1, favour_max_value);
            //a temp sting var
            isGetSelectX = false;
            tmp_index = 0;
            // favour_current_value is reused from here on to hold a string index, not a favour
            // value.
            favour_current_value = 0;

            for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
            {
                // Looks up the first person's name string by fragment plus "1", taking the first
                // name that contains it. When none is found, the index stays 0 and the text
                // becomes \t[1].
                if (TempVar.Pdata.GameStr.Data[i].Name.Contains(static_face_name + "1"))
                {
                    favour_current_value = i;
                    break;
                }
            }

            for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
            {
                if (TempVar.Pdata.GameStr.Data[i].Name.Contains(static_extract_name))
                {
                    tmp_index = i;
                    isGetSelectX = true;
                    break;
                }
            }
            //create a new
            if (!isGetSelectX)
            {
                TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, static_extract_name));
                tmp_index = TempVar.Pdata.GameStr.Data.Count - 1;
            }
            ctrl_state.CurrentExtractName.Index = tmp_index;
            // The placeholder number is the found string index plus one.
            ctrl_state.CurrentExtractName.Value = string.Format("\\t[{0}]", favour_current_value + 1);
            return ctrl_state;
        }
        /// <summary>
        /// generate the description of components
        /// </summary>
        /// <param name="currentFavourInfo"></param>
        /// <returns></returns>
        List<CtrlEventParameters> GetComponentEventParameters(PersonFavour currentFavourInfo)
        {
            // Builds one entry per PersonFavoutList item, using the same slot searches as
            // GetUIExtractShowEventParameter but taking each value from person j. FaceImageList
            // needs at least as many entries as PersonFavoutList, since it is indexed by j.
            List<CtrlEventParameters> ctrlEventList = new List<CtrlEventParameters>();
            //create 2 var to save the select flag info;
            CtrlEventParameters ctrl_state;
            string str_face_x = "选中标识X";
            string str_face_y = "选中标识Y";
            string str_favour_value = "好感度当前值";
            string str_face_path = "好感界面选中标识";
            string str_face_show = "好感立绘显示";
            string str_face_value_show = "好感度值显示";
            string static_extract_name = "当前立绘名称";
            string static_face_name = "好感人物名称";
            int favour_current_value = 0;
            int value_max_index = 0;
            int favour_max_value = 0;
            bool isGetSelectX = false;
            int tmp_index = 0;
            //same to the computations of faces count
            if (currentFavourInfo == null) return null;
            // The slots found in one iteration exist for the next, so each fragment gets at most
            // one new entry over the whole loop. Normally the earlier call in BuildEventCommands
            // has already made them.
            for (int j = 0; j < currentFavourInfo.PersonFavoutList.Count; j++)
            {
                ctrl_state = new CtrlEventParameters();

                //data
                for (int i = 0; i < TempVar.Pdata.GameVar.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameVar.Data[i].Name.Contains(str_face_x))
                    {
                        tmp_index = i;
                        isGetSelectX = true;
                        break;
                    }
                }
                //create a new
                if (!isGetSelectX)
                {
                    TempVar.Pdata.GameVar.Data.Add(new GameVar.var(0, str_face_x));
                    tmp_index = TempVar.Pdata.GameVar.Data.Count - 1;
                }
                ctrl_state.SelectFlagX.Index = tmp_index;
                ctrl_state.SelectFlagX.OperatorID = 0;
                ctrl_state.SelectFlagX.OperatorData = 0;
                // The button position minus one is stored, so a face button at X 120 gives a
                // SelectFlagX value of 119.
                ctrl_state.SelectFlagX.Value = currentFavourInfo.FaceImageList[j].X - 1;
                ctrl_state.SelectFlagX.Message = string.Format("[{0}] = {1}", str_face_x, currentFavourInfo.FaceImageList[j].X - 1);
                ctrl_state.SelectFlagX.Tag = 0;
                //clear
                isGetSelectX = false;
                tmp_index = 0;

                for (int i = 0; i < TempVar.Pdata.GameVar.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameVar.Data[i].Name.Contains(str_face_y))
                    {
                        tmp_index = i;
                        isGetSelectX = true;
                        break;
                    }
                }
                //create a new
                if (!isGetSelectX)
                {
                    TempVar.Pdata.GameVar.Data.Add(new GameVar.var(0, str_face_y));
                    tmp_index = TempVar.Pdata.GameVar.Data.Count - 1;
                }
                ctrl_state.SelectFlagY.Index = tmp_index;
                ctrl_state.SelectFlagY.OperatorID = 0;
                ctrl_state.SelectFlagY.OperatorData = 0;
                ctrl_state.SelectFlagY.Value = currentFavourInfo.FaceImageList[j].Y - 1;
                ctrl_state.SelectFlagY.Message = string.Format("[{0}] = {1}", str_face_y, currentFavourInfo.FaceImageList[j].Y - 1);
                ctrl_state.SelectFlagY.Tag = 0;
                //string data
                isGetSelectX = false;
                tmp_index = 0;

                for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains(str_face_path))
                    {
                        tmp_index = i;
                        isGetSelectX = true;
                        break;
                    }
                }
                //create a new
                if (!isGetSelectX)
                {
                    TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, str_face_path));
                    tmp_index = TempVar.Pdata.GameStr.Data.Count - 1;
                }
                ctrl_state.SelectFlagInfo.Index = tmp_index;
                // SelectImage is shared, so every person gets the same select-flag path.
                ctrl_state.SelectFlagInfo.Value = FileClass.getSubFileName("\\" + currentFavourInfo.SelectImage.ImagePath);
                //extract show
                isGetSelectX = false;
                tmp_index = 0;

                for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains(str_face_show))
                    {
                        tmp_index = i;
                        isGetSelectX = true;
                        break;
                    }
                }
                //create a new
                if (!isGetSelectX)
                {
                    TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, str_face_show));
                    tmp_index = TempVar.Pdata.GameStr.Data.Count - 1;
                }
                ctrl_state.ExtractShowInfo.Index = tmp_index;
                // Each person's own extract image path is shown when that person's button is
                // pressed.
                ctrl_state.ExtractShowInfo.Value = FileClass.getSubFileName("\\" + currentFavourInfo.PersonFavoutList[j].ExtractImage.ImagePath);

                //a favour value var
                isGetSelectX = false;
                tmp_index = 0;
                // Person j's CurrentFavoutValue is parsed with the same colon rule; a failed parse
                // gives Value -1.
                if (!int.TryParse(currentFavourInfo.PersonFavoutList[j].CurrentFavoutValue.Split(':')[0], out favour_current_value))
                    favour_current_value = 0;
                for (int i = 0; i < TempVar.Pdata.GameVar.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameVar.Data[i].Name.Contains(str_favour_value))
                    {
                        tmp_index = i;
                        isGetSelectX = true;
                        break;
                    }
                }
                //create a new
                if (!isGetSelectX)
                {
                    TempVar.Pdata.GameVar.Data.Add(new GameVar.var(0, str_favour_value));
                    tmp_index = TempVar.Pdata.GameVar.Data.Count - 1;
                }
                ctrl_state.CurrentFavourValue.Index = tmp_index;
                ctrl_state.CurrentFavourValue.OperatorID = 0;
                ctrl_state.CurrentFavourValue.OperatorData = 1;
                ctrl_state.CurrentFavourValue.Value = favour_current_value - 1;
                ctrl_state.CurrentFavourValue.Message = string.Format("[{0}] = 数值[{1}]", str_favour_value, currentFavourInfo.PersonFavoutList[j].CurrentFavoutValue);
                ctrl_state.CurrentFavourValue.Tag = 0;
                //clear
                isGetSelectX = false;
                tmp_index = 0;

                // Person j's max goes into the value text as parsed.
                if (!int.TryParse(currentFavourInfo.PersonFavoutList[j].MaxFavoutValue.Split(':')[0], out favour_max_value))
                    favour_max_value = 0;

                for (int i = 0; i < TempVar.Pdata.GameVar.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameVar.Data[i].Name.Contains(str_favour_value))
                    {
                        value_max_index = i;
                        break;
                    }
                }

                for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains(str_face_value_show))
                    {
                        tmp_index = i;
                        isGetSelectX = true;
                        break;
                    }
                }
                //create a new
                if (!isGetSelectX)
                {
                    TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, str_face_value_show));
                    tmp_index = TempVar.Pdata.GameStr.Data.Count - 1;
                }
                ctrl_state.FavourValueShow.Index = tmp_index;
                //x y max value
                ctrl_state.FavourValueShow.Value = string.Format("\\v[{0}]/\\v[{1}]", value_max_index + 1, favour_max_value);
                //a temp sting var
                isGetSelectX = false;
                tmp_index = 0;
                favour_current_value = 0;

                for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    // Person j's name string is matched by the fragment plus j+1, so for j = 1 the
                    // search text ends in "2". The first name containing that text in table order
                    // wins.
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains(static_face_name + (j + 1).ToString()))
                    {
                        favour_current_value = i;
                        break;
                    }
                }

                for (int i = 0; i < TempVar.Pdata.GameStr.Data.Count; i++)
                {
                    if (TempVar.Pdata.GameStr.Data[i].Name.Contains(static_extract_name))
                    {
                        tmp_index = i;
                        isGetSelectX = true;
                        break;
                    }
                }
                //create a new
                if (!isGetSelectX)
                {
                    TempVar.Pdata.GameStr.Data.Add(new GameStr.Str(string.Empty, static_extract_name));
                    tmp_index = TempVar.Pdata.GameStr.Data.Count - 1;
                }
                ctrl_state.CurrentExtractName.Index = tmp_index;
                ctrl_state.CurrentExtractName.Value = string.Format("\\t[{0}]", favour_current_value + 1);
                // Flags are also reset at the end of each person, because the first search of the
                // next person relies on isGetSelectX being false.
                isGetSelectX = false;
                tmp_index = 0;

                ctrlEventList.Add(ctrl_state);
            }
            return ctrlEventList;
        }
        #region Event and Temp file
        private void nubFaceSelectY_ValueChanged(object sender, EventArgs e)
        {
            // Skipped while IsMouseMoving is set, so box changes during a drag in the preview do
            // not call ChangeOtherLayout again. The select boxes test only that flag.
            if (this._function.IsMouseMoving)
                return;
            this._function.ChangeOtherLayout(this.nubFaceSelectX.Value, this.nubFaceSelectY.Value);
            SystemWin.setApp(true);
        }

        private void nubFaceSelectX_ValueChanged(object sender, EventArgs e)
        {
            if (this._function.IsMouseMoving)
                return;
            // Same as the Y handler: both select values go to ChangeOtherLayout, and the settings
            // are marked as changed.
            this._function.ChangeOtherLayout(this.nubFaceSelectX.Value, this.nubFaceSelectY.Value);
            SystemWin.setApp(true);
        }

        private void nubFaceStartY_ValueChanged(object sender, EventArgs e)
        {
            // Start-position changes are ignored during a drag and while the function object is
            // loading.
            if (this._function.IsMouseMoving || this._function.IsLoading)
                return;
            this._function.ChangeFaceLocation(this.nubFaceStartX.Value, this.nubFaceStartY.Value);
            SystemWin.setApp(true);
        }

        private void nubFaceStartX_ValueChanged(object sender, EventArgs e)
        {
            if (this._function.IsMouseMoving || this._function.IsLoading)
                return;
            // Same as the Y handler, with both start values passed.
            this._function.ChangeFaceLocation(this.nubFaceStartX.Value, this.nubFaceStartY.Value);
            SystemWin.setApp(true);
        }

        private void nubColumnSpacing_ValueChanged(object sender, EventArgs e)
        {
            // Only the loading flag is tested. Both spacing boxes pass row then column spacing.
            if (this._function.IsLoading)
                return;
            this._function.ChangeRowColumnSpacing(this.nubRowSpacing.Value, this.nubColumnSpacing.Value);
            SystemWin.setApp(true);
        }

        private void nubRowSpacing_ValueChanged(object sender, EventArgs e)
        {
            if (this._function.IsLoading)
                return;
            // Same call as the column handler, so either box re-applies both spacings.
            this._function.ChangeRowColumnSpacing(this.nubRowSpacing.Value, this.nubColumnSpacing.Value);
            SystemWin.setApp(true);
        }

        private void nudFaceColumnCount_ValueChanged(object sender, EventArgs e)
        {
            // Both face-count boxes call ChangeFaceLayout with the max count first and the column
            // count second.
            if (this._function.IsLoading)
                return;
            this._function.ChangeFaceLayout(this.nudMaxFaceCount.Value, this.nudFaceColumnCount.Value);
            SystemWin.setApp(true);
        }

        private void nudMaxFaceCount_ValueChanged(object sender, EventArgs e)
        {
            if (this._function.IsLoading)
                return;
            // Same call as the column-count handler.
            this._function.ChangeFaceLayout(this.nudMaxFaceCount.Value, this.nudFaceColumnCount.Value);
            SystemWin.setApp(true);
        }

        private void tbCloseButtonImage_TextSetOver(object sender, EventArgs e)
        {
            // The ImageType tells textOver which image slot the picker's new text belongs to. Each
            // picker handler below follows the same pattern.
            this._function.textOver(this.tbCloseButtonImage, ImageType.CloseButtonImage);
            SystemWin.setApp(true);
        }

        private void tbFavourDrogImage_TextSetOver(object sender, EventArgs e)
        {
            this._function.textOver(this.tbFavourDrogImage, ImageType.FavourDrogImage);
            SystemWin.setApp(true);
        }

        private void tbFavourBackImage_TextSetOver(object sender, EventArgs e)
        {
            this._function.textOver(this.tbFavourBackImage, ImageType.FavourBackImage);
            SystemWin.setApp(true);
        }

        private void tbSelectFaceImage_TextSetOver(object sender, EventArgs e)
        {
            this._function.textOver(this.tbSelectFaceImage, ImageType.SelectFaceImage);
            SystemWin.setApp(true);
        }

        private void tbFaceImage_TextSetOver(object sender, EventArgs e)
        {
            this._function.textOver(this.tbFaceImage, ImageType.FaceImage);
            SystemWin.setApp(true);
        }

        private void tbExtractImage_TextSetOver(object sender, EventArgs e)
        {
            this._function.textOver(this.tbExtractImage, ImageType.ExtractImage);
            SystemWin.setApp(true);
        }

        private void tbBgImage_TextSetOver(object sender, EventArgs e)
        {
            this._function.textOver(this.tbBgImage, ImageType.BackImage);
            SystemWin.setApp(true);
        }

        private void picUI_MouseUp(object sender, MouseEventArgs e)
        {
            // Mouse up is forwarded without marking changes.
            this._function.MouseUpPictureBox(sender, e);
        }

        private void picUI_MouseMove(object sender, MouseEventArgs e)
        {
            this._function.MouseMovePictureBox(sender, e);
            // setApp is called only when buttonApp is still disabled and the left button is held.
            // Repeated move events during a drag therefore do not call it again, and plain
            // hovering never does.
            if (!SystemWin.buttonApp.Enabled && e.Button == MouseButtons.Left)
            {
                SystemWin.setApp(true);
            }
        }

        private void picUI_MouseDown(object sender, MouseEventArgs e)
        {
            // Mouse down is forwarded without marking changes.
            this._function.MouseDownPictureBox(sender, e);
        }

        private void picUI_Paint(object sender, PaintEventArgs e)
        {
            // Painting may happen before Loading, so it draws only once the function object
            // exists.
            if (this._function != null)
            {
                this._function.drawUI(sender, e);
            }
        }

        private void picFavourNameColor_Click(object sender, EventArgs e)
        {
            // The dialog starts from the swatch's current color. Nothing changes unless its ok
            // flag is set.
            ColorDialogEX tmp_dialog = new ColorDialogEX(this.picFavourNameColor.BackColor);
            tmp_dialog.ShowDialog();
            if (tmp_dialog.ok)
            {
                // The swatch and the function object both take the chosen color, and only then are
                // the settings marked as changed.
                this.picFavourNameColor.BackColor = tmp_dialog.returnColor;
                this._function.SetExtractNameColor(tmp_dialog.returnColor);
                SystemWin.setApp(true);
            }
        }

        private void picFavourValueColor_Click(object sender, EventArgs e)
        {
            // Same flow as the name color, applied to the value text color.
            ColorDialogEX tmp_dialog = new ColorDialogEX(this.picFavourValueColor.BackColor);
            tmp_dialog.ShowDialog();
            if (tmp_dialog.ok)
            {
                this.picFavourValueColor.BackColor = tmp_dialog.returnColor;
                this._function.SetExtractFavourColor(tmp_dialog.returnColor);
                SystemWin.setApp(true);
            }
        }
        #endregion

        private void btnDetail_Click(object sender, EventArgs e)
        {
            string temp_error= string.Empty;
            // The template must pass CheckTemplate first. Otherwise its error text is shown and no
            // dialog opens.
            if(!this._function.CheckTemplate(out temp_error))
            {
                MessageBox.Show(temp_error, "提示");
                return;
            }
            this._currentWindow = new FavoutDetailsWindow();
            this._currentWindow.Owner = this.ParentForm;
            this._currentWindow.StartPosition = FormStartPosition.CenterParent;
            // The dialog receives the current person list and the back image view. Tag carries the
            // max face count as an int for the dialog to read.
            this._currentWindow.CurrentFavourList = this._function.PersonFavour.PersonFavoutList;
            this._currentWindow.BackImageView = this._function.GetBackImageView();
            this._currentWindow.Tag = (int)this.nudMaxFaceCount.Value;
            // Only an OK result passes the dialog's list back to AddPersonFavourInfo and marks the
            // settings as changed.
            if(this._currentWindow.ShowDialog()== DialogResult.OK)
            {
                this._function.AddPersonFavourInfo(this._currentWindow.CurrentFavourList);
                SystemWin.setApp(true);
            }
            // The dialog is disposed whatever its result, and the field is cleared.
            this._currentWindow.Dispose();
            this._currentWindow = null;
        }

        /// <summary>
        /// load custom personFavour display
        /// </summary>
        /// <returns></returns>
        CustomUIData GetPersonFavour()
        {
            //default not load the custom data,set to null;
            CustomUIData _local_favour = null;
            //if user already set person favour,use the existing set
            List<CustomUIData> cui_list = SystemWin.systemData.CUIList;
            int cui_list_index = 0;
            string temp_k = string.Empty;
            UIExClass ux_tmp = null;
            // The first personFavour entry in SystemWin.systemData.CUIList is reused as it is, and
            // any later ones are ignored.
            foreach (CustomUIData cui in cui_list)
            {
                if (cui.Type == CustomUIData.customUIType.personFavour)
                {
                    _local_favour = cui;
                    break;
                }
            }
            //not found as null,load the new value
            if (_local_favour == null)
            {
                temp_k = UIComExClass.SelectFavourFile();
                // An empty result or "none" returns null, which Loading handles by disabling the
                // page.
                if (string.IsNullOrEmpty(temp_k) || temp_k == "none") return null;
                _local_favour = new CustomUIData(CustomUIData.customUIType.personFavour);
                _local_favour.Name = "人物好感界面";
                // The new entry is appended to TempVar.Pdata.System.CUIList first. Its position is
                // passed by ref to LoadUI, which may change it.
                TempVar.Pdata.System.CUIList.Add(_local_favour);
                cui_list_index = TempVar.Pdata.System.CUIList.Count - 1;
                ux_tmp = new UIExClass();
                //if unsuccessful
                if (!ux_tmp.LoadUI(temp_k, ref cui_list_index, true))
                {
                    // When LoadUI returns false, the blank entry is also added to
                    // SystemWin.systemData.CUIList and returned, so the page edits an empty
                    // layout.
                    SystemWin.systemData.CUIList.Add(_local_favour);
                }
                else
                {
                    // On success, SystemWin.systemData becomes a deep copy of
                    // TempVar.Pdata.System. The entry is taken from that copy at the index LoadUI
                    // left, so the page edits the copy rather than the object created above.
                    SystemWin.systemData = (DataStructure.SystemData)ProjectClass.DeepCopy(TempVar.Pdata.System);
                    _local_favour = SystemWin.systemData.CUIList[cui_list_index];
                    SystemWin.setApp(true);
                }
            }
            return _local_favour;
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only during explicit disposal and only when it
            // exists, then lets the base class release the rest.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places every control. Most numeric boxes get a decimal minimum whose sign
        /// bit is set, giving a range of -9999 to 9999; the column count runs from 1 and the max
        /// face count from 1 to 10. All boxes are ReadOnly, so their text cannot be typed and they
        /// change only through their arrows or code. BeginInit/EndInit and
        /// SuspendLayout/ResumeLayout bracket the settings so they are applied together.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.nubFaceSelectX = new System.Windows.Forms.NumericUpDown();
            this.nubFaceSelectY = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.nubColumnSpacing = new System.Windows.Forms.NumericUpDown();
            this.nubRowSpacing = new System.Windows.Forms.NumericUpDown();
            this.nudFaceColumnCount = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.picFavourValueColor = new System.Windows.Forms.PictureBox();
            this.picFavourNameColor = new System.Windows.Forms.PictureBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.nudMaxFaceCount = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.picUI = new System.Windows.Forms.PictureBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.nubFaceStartX = new System.Windows.Forms.NumericUpDown();
            this.nubFaceStartY = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.btnDetail = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label17 = new System.Windows.Forms.Label();
            this.tbCloseButtonImage = new TextButton();
            this.tbFavourDrogImage = new TextButton();
            this.tbFavourBackImage = new TextButton();
            this.tbSelectFaceImage = new TextButton();
            this.tbFaceImage = new TextButton();
            this.tbExtractImage = new TextButton();
            this.tbBgImage = new TextButton();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nubFaceSelectX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubFaceSelectY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubColumnSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubRowSpacing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFaceColumnCount)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFavourValueColor)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFavourNameColor)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxFaceCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUI)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nubFaceStartX)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubFaceStartY)).BeginInit();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.nubFaceSelectX);
            this.groupBox3.Controls.Add(this.nubFaceSelectY);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Location = new System.Drawing.Point(372, 364);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(180, 69);
            this.groupBox3.TabIndex = 22;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "所选内容坐标";
            // 
            // nubFaceSelectX
            // 
            this.nubFaceSelectX.BackColor = System.Drawing.Color.White;
            this.nubFaceSelectX.Location = new System.Drawing.Point(107, 17);
            this.nubFaceSelectX.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nubFaceSelectX.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nubFaceSelectX.Name = "nubFaceSelectX";
            this.nubFaceSelectX.ReadOnly = true;
            this.nubFaceSelectX.Size = new System.Drawing.Size(60, 21);
            this.nubFaceSelectX.TabIndex = 11;
            this.nubFaceSelectX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // nubFaceSelectY
            // 
            this.nubFaceSelectY.BackColor = System.Drawing.Color.White;
            this.nubFaceSelectY.Location = new System.Drawing.Point(107, 42);
            this.nubFaceSelectY.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nubFaceSelectY.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nubFaceSelectY.Name = "nubFaceSelectY";
            this.nubFaceSelectY.ReadOnly = true;
            this.nubFaceSelectY.Size = new System.Drawing.Size(60, 21);
            this.nubFaceSelectY.TabIndex = 11;
            this.nubFaceSelectY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(36, 46);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(65, 12);
            this.label12.TabIndex = 8;
            this.label12.Text = "Y 轴坐标：";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(36, 21);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(65, 12);
            this.label11.TabIndex = 8;
            this.label11.Text = "X 轴坐标：";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(434, 334);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(53, 12);
            this.label10.TabIndex = 14;
            this.label10.Text = "列间距：";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(312, 334);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(53, 12);
            this.label9.TabIndex = 15;
            this.label9.Text = "行间距：";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(182, 334);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(65, 12);
            this.label8.TabIndex = 16;
            this.label8.Text = "头像列数：";
            // 
            // nubColumnSpacing
            // 
            this.nubColumnSpacing.BackColor = System.Drawing.Color.White;
            this.nubColumnSpacing.Location = new System.Drawing.Point(371, 330);
            this.nubColumnSpacing.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nubColumnSpacing.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nubColumnSpacing.Name = "nubColumnSpacing";
            this.nubColumnSpacing.ReadOnly = true;
            this.nubColumnSpacing.Size = new System.Drawing.Size(50, 21);
            this.nubColumnSpacing.TabIndex = 18;
            this.nubColumnSpacing.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // nubRowSpacing
            // 
            this.nubRowSpacing.BackColor = System.Drawing.Color.White;
            this.nubRowSpacing.Location = new System.Drawing.Point(493, 331);
            this.nubRowSpacing.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nubRowSpacing.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nubRowSpacing.Name = "nubRowSpacing";
            this.nubRowSpacing.ReadOnly = true;
            this.nubRowSpacing.Size = new System.Drawing.Size(50, 21);
            this.nubRowSpacing.TabIndex = 19;
            this.nubRowSpacing.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // nudFaceColumnCount
            // 
            this.nudFaceColumnCount.BackColor = System.Drawing.Color.White;
            this.nudFaceColumnCount.Location = new System.Drawing.Point(250, 330);
            this.nudFaceColumnCount.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nudFaceColumnCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudFaceColumnCount.Name = "nudFaceColumnCount";
            this.nudFaceColumnCount.ReadOnly = true;
            this.nudFaceColumnCount.Size = new System.Drawing.Size(50, 21);
            this.nudFaceColumnCount.TabIndex = 20;
            this.nudFaceColumnCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudFaceColumnCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label7);
            this.groupBox2.Controls.Add(this.label6);
            this.groupBox2.Controls.Add(this.tbFavourDrogImage);
            this.groupBox2.Controls.Add(this.tbFavourBackImage);
            this.groupBox2.Location = new System.Drawing.Point(6, 184);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(172, 85);
            this.groupBox2.TabIndex = 21;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "好感度条";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(8, 55);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(65, 12);
            this.label7.TabIndex = 8;
            this.label7.Text = "拖动图片：";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(8, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(65, 12);
            this.label6.TabIndex = 8;
            this.label6.Text = "背景图片：";
            // 
            // picFavourValueColor
            // 
            this.picFavourValueColor.BackColor = System.Drawing.Color.White;
            this.picFavourValueColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picFavourValueColor.Location = new System.Drawing.Point(127, 60);
            this.picFavourValueColor.Name = "picFavourValueColor";
            this.picFavourValueColor.Size = new System.Drawing.Size(22, 22);
            this.picFavourValueColor.TabIndex = 10;
            this.picFavourValueColor.TabStop = false;
            this.picFavourValueColor.Click += new System.EventHandler(this.picFavourValueColor_Click);
            // 
            // picFavourNameColor
            // 
            this.picFavourNameColor.BackColor = System.Drawing.Color.Red;
            this.picFavourNameColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picFavourNameColor.Location = new System.Drawing.Point(127, 30);
            this.picFavourNameColor.Name = "picFavourNameColor";
            this.picFavourNameColor.Size = new System.Drawing.Size(22, 22);
            this.picFavourNameColor.TabIndex = 10;
            this.picFavourNameColor.TabStop = false;
            this.picFavourNameColor.Click += new System.EventHandler(this.picFavourNameColor_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nudMaxFaceCount);
            this.groupBox1.Controls.Add(this.tbSelectFaceImage);
            this.groupBox1.Controls.Add(this.tbFaceImage);
            this.groupBox1.Controls.Add(this.tbExtractImage);
            this.groupBox1.Controls.Add(this.tbBgImage);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Location = new System.Drawing.Point(6, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(172, 170);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "背景底图";
            // 
            // nudMaxFaceCount
            // 
            this.nudMaxFaceCount.BackColor = System.Drawing.Color.White;
            this.nudMaxFaceCount.Location = new System.Drawing.Point(89, 141);
            this.nudMaxFaceCount.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.nudMaxFaceCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudMaxFaceCount.Name = "nudMaxFaceCount";
            this.nudMaxFaceCount.ReadOnly = true;
            this.nudMaxFaceCount.Size = new System.Drawing.Size(77, 21);
            this.nudMaxFaceCount.TabIndex = 11;
            this.nudMaxFaceCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudMaxFaceCount.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 117);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(77, 12);
            this.label5.TabIndex = 8;
            this.label5.Text = "头像框选中：";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(6, 145);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "最大头像数：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 88);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "头像按钮：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(30, 59);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 8;
            this.label1.Text = "立绘框：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(42, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(41, 12);
            this.label4.TabIndex = 8;
            this.label4.Text = "底图：";
            // 
            // picUI
            // 
            this.picUI.BackgroundImage = global::MelvoBex.Properties.Resources.back_open;
            this.picUI.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picUI.Location = new System.Drawing.Point(184, 9);
            this.picUI.Name = "picUI";
            this.picUI.Size = new System.Drawing.Size(555, 314);
            this.picUI.TabIndex = 13;
            this.picUI.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label15);
            this.groupBox4.Controls.Add(this.tbCloseButtonImage);
            this.groupBox4.Location = new System.Drawing.Point(6, 275);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(172, 51);
            this.groupBox4.TabIndex = 23;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "关闭按钮";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(8, 24);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(65, 12);
            this.label15.TabIndex = 8;
            this.label15.Text = "关闭按钮：";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.nubFaceStartX);
            this.groupBox5.Controls.Add(this.nubFaceStartY);
            this.groupBox5.Controls.Add(this.label13);
            this.groupBox5.Controls.Add(this.label14);
            this.groupBox5.Location = new System.Drawing.Point(186, 364);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(180, 69);
            this.groupBox5.TabIndex = 22;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "头像起始坐标";
            // 
            // nubFaceStartX
            // 
            this.nubFaceStartX.BackColor = System.Drawing.Color.White;
            this.nubFaceStartX.Location = new System.Drawing.Point(107, 17);
            this.nubFaceStartX.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nubFaceStartX.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nubFaceStartX.Name = "nubFaceStartX";
            this.nubFaceStartX.ReadOnly = true;
            this.nubFaceStartX.Size = new System.Drawing.Size(60, 21);
            this.nubFaceStartX.TabIndex = 11;
            this.nubFaceStartX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // nubFaceStartY
            // 
            this.nubFaceStartY.BackColor = System.Drawing.Color.White;
            this.nubFaceStartY.Location = new System.Drawing.Point(107, 42);
            this.nubFaceStartY.Maximum = new decimal(new int[] { 9999, 0, 0, 0 });
            this.nubFaceStartY.Minimum = new decimal(new int[] { 9999, 0, 0, -2147483648 });
            this.nubFaceStartY.Name = "nubFaceStartY";
            this.nubFaceStartY.ReadOnly = true;
            this.nubFaceStartY.Size = new System.Drawing.Size(60, 21);
            this.nubFaceStartY.TabIndex = 11;
            this.nubFaceStartY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(36, 46);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(65, 12);
            this.label13.TabIndex = 8;
            this.label13.Text = "Y 轴坐标：";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(36, 21);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(65, 12);
            this.label14.TabIndex = 8;
            this.label14.Text = "X 轴坐标：";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.btnDetail);
            this.groupBox6.Controls.Add(this.label16);
            this.groupBox6.Location = new System.Drawing.Point(565, 330);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(174, 103);
            this.groupBox6.TabIndex = 24;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "人物属性";
            // 
            // btnDetail
            // 
            this.btnDetail.Location = new System.Drawing.Point(41, 73);
            this.btnDetail.Name = "btnDetail";
            this.btnDetail.Size = new System.Drawing.Size(100, 23);
            this.btnDetail.TabIndex = 1;
            this.btnDetail.Text = "详细设置";
            this.btnDetail.UseVisualStyleBackColor = true;
            this.btnDetail.Click += new System.EventHandler(this.btnDetail_Click);
            // 
            // label16
            // 
            this.label16.Location = new System.Drawing.Point(12, 17);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(160, 54);
            this.label16.TabIndex = 0;
            this.label16.Text = "点击详细设置后，可以在设置界面中，对人物头像、立绘、姓名、好感条等，分别进行详细的设置。";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label18);
            this.groupBox7.Controls.Add(this.label17);
            this.groupBox7.Controls.Add(this.picFavourValueColor);
            this.groupBox7.Controls.Add(this.picFavourNameColor);
            this.groupBox7.Location = new System.Drawing.Point(6, 332);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(170, 101);
            this.groupBox7.TabIndex = 25;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "颜色设置";
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(17, 64);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(107, 12);
            this.label18.TabIndex = 8;
            this.label18.Text = "当前数值/最大值：";
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(35, 34);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(89, 12);
            this.label17.TabIndex = 8;
            this.label17.Text = "当前立绘名称：";
            // 
            // tbCloseButtonImage
            // 
            this.tbCloseButtonImage.fileIn = "Button";
            this.tbCloseButtonImage.Location = new System.Drawing.Point(79, 20);
            this.tbCloseButtonImage.Name = "tbCloseButtonImage";
            this.tbCloseButtonImage.openType = 4;
            this.tbCloseButtonImage.Size = new System.Drawing.Size(87, 22);
            this.tbCloseButtonImage.TabIndex = 9;
            // 
            // tbFavourDrogImage
            // 
            this.tbFavourDrogImage.fileIn = "Other";
            this.tbFavourDrogImage.Location = new System.Drawing.Point(79, 51);
            this.tbFavourDrogImage.Name = "tbFavourDrogImage";
            this.tbFavourDrogImage.openType = 1;
            this.tbFavourDrogImage.Size = new System.Drawing.Size(87, 22);
            this.tbFavourDrogImage.TabIndex = 9;
            // 
            // tbFavourBackImage
            // 
            this.tbFavourBackImage.fileIn = "Other";
            this.tbFavourBackImage.Location = new System.Drawing.Point(79, 23);
            this.tbFavourBackImage.Name = "tbFavourBackImage";
            this.tbFavourBackImage.openType = 1;
            this.tbFavourBackImage.Size = new System.Drawing.Size(87, 22);
            this.tbFavourBackImage.TabIndex = 9;
            // 
            // tbSelectFaceImage
            // 
            this.tbSelectFaceImage.fileIn = "Other";
            this.tbSelectFaceImage.Location = new System.Drawing.Point(89, 111);
            this.tbSelectFaceImage.Name = "tbSelectFaceImage";
            this.tbSelectFaceImage.openType = 1;
            this.tbSelectFaceImage.Size = new System.Drawing.Size(77, 22);
            this.tbSelectFaceImage.TabIndex = 9;
            // 
            // tbFaceImage
            // 
            this.tbFaceImage.fileIn = "Button";
            this.tbFaceImage.Location = new System.Drawing.Point(89, 83);
            this.tbFaceImage.Name = "tbFaceImage";
            this.tbFaceImage.openType = 4;
            this.tbFaceImage.Size = new System.Drawing.Size(77, 22);
            this.tbFaceImage.TabIndex = 9;
            // 
            // tbExtractImage
            // 
            this.tbExtractImage.fileIn = "Other";
            this.tbExtractImage.Location = new System.Drawing.Point(89, 55);
            this.tbExtractImage.Name = "tbExtractImage";
            this.tbExtractImage.openType = 1;
            this.tbExtractImage.Size = new System.Drawing.Size(77, 22);
            this.tbExtractImage.TabIndex = 9;
            // 
            // tbBgImage
            // 
            this.tbBgImage.fileIn = "Other";
            this.tbBgImage.Location = new System.Drawing.Point(89, 27);
            this.tbBgImage.Name = "tbBgImage";
            this.tbBgImage.openType = 1;
            this.tbBgImage.Size = new System.Drawing.Size(77, 22);
            this.tbBgImage.TabIndex = 9;
            // 
            // FavourPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.nubColumnSpacing);
            this.Controls.Add(this.nubRowSpacing);
            this.Controls.Add(this.nudFaceColumnCount);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.picUI);
            this.Name = "FavourPage";
            this.Size = new System.Drawing.Size(748, 442);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nubFaceSelectX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubFaceSelectY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubColumnSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubRowSpacing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFaceColumnCount)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picFavourValueColor)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFavourNameColor)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMaxFaceCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picUI)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nubFaceStartX)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nubFaceStartY)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
