using System;
using System.Drawing;
using System.Windows.Forms;

namespace ElnoNo
{
    /// <summary>
    /// One camera setting in the camera options panel: a caption, then two image buttons around
    /// the current value, one two-state button, or a combo box, as CamOpCtrlType says. The value is
    /// an index into the list given to SetInfo. ValueChanged reports the new index with its value
    /// and display text, and which button was pressed: 1 for the second (increase) button, the
    /// single button and the combo box, 2 for the first (decrease) button.
    /// </summary>
    public class CamOpCtrl : UserControl
    {
        Label labelCaption;
        Button btnFirst;
        Label labelValue;
        Button btnSecond;
        ComboBox cmbValues;

        object[] mValues = new object[0];
        object[] mDisplayValues = new object[0];
        CamOpCtrlType mCtrlType = CamOpCtrlType.TwoButtons;
        Image mImage1 = null;
        Image mImage2 = null;
        int mCurrentValueIndex = -1;
        bool bIgnoreComboChange = false;

        public event ValueChangedHandler ValueChanged;

        public CamOpCtrl()
        {
            InitializeComponent();
        }

        public string CaptionText
        {
            get { return labelCaption.Text; }
            set { labelCaption.Text = value; }
        }

        /// <summary>
        /// img1 belongs to the first button (decrease, or the off state of a two-state button),
        /// img2 to the second (increase, or the on state). values are what the camera gets,
        /// displayValues the texts shown for them; when displayValues is empty the values are
        /// shown. An empty value list makes the two buttons report presses only (e.g. focus moves).
        /// The current index is kept.
        /// </summary>
        public void SetInfo(Image img1, Image img2, object[] values, object[] displayValues, CamOpCtrlType ctrlType)
        {
            mImage1 = img1;
            mImage2 = img2;
            mValues = values != null ? values : new object[0];
            mDisplayValues = displayValues != null ? displayValues : new object[0];
            mCtrlType = ctrlType;

            bIgnoreComboChange = true;
            cmbValues.Items.Clear();
            for (int i = 0; i < mValues.Length; i++)
            {
                cmbValues.Items.Add(GetDisplayValue(i));
            }
            bIgnoreComboChange = false;
            ShowState();
        }

        /// <summary>
        /// -1 is no value. For a two-state button 0 is off and 1 is on. Setting it raises nothing.
        /// </summary>
        public int CurrentValueIndex
        {
            get { return mCurrentValueIndex; }
            set
            {
                mCurrentValueIndex = value;
                ShowState();
            }
        }

        /// <summary>
        /// Reports the current value again, so that a stored setting is sent to the camera. Without
        /// a current value nothing is reported.
        /// </summary>
        public void FireCurrentState(int bottonNo)
        {
            if (mCtrlType == CamOpCtrlType.SingleButtonTwoState || (mCurrentValueIndex >= 0 && mCurrentValueIndex < mValues.Length))
            {
                RaiseValueChanged(bottonNo);
            }
        }

        void RaiseValueChanged(int bottonNo)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, mCurrentValueIndex, GetValue(), GetDisplayValue(mCurrentValueIndex), bottonNo);
            }
        }

        /// <summary>
        /// A two-state button's value is a bool: true when on.
        /// </summary>
        object GetValue()
        {
            if (mCtrlType == CamOpCtrlType.SingleButtonTwoState)
            {
                return mCurrentValueIndex == 1;
            }
            if (mCurrentValueIndex >= 0 && mCurrentValueIndex < mValues.Length)
            {
                return mValues[mCurrentValueIndex];
            }
            return null;
        }

        object GetDisplayValue(int index)
        {
            if (index >= 0 && index < mDisplayValues.Length)
            {
                return mDisplayValues[index];
            }
            if (index >= 0 && index < mValues.Length)
            {
                return mValues[index];
            }
            return null;
        }

        void ShowState()
        {
            bool bCombo = (mCtrlType == CamOpCtrlType.Combobox);
            bool bTwoState = (mCtrlType == CamOpCtrlType.SingleButtonTwoState);
            cmbValues.Visible = bCombo;
            btnFirst.Visible = (mCtrlType == CamOpCtrlType.TwoButtons);
            btnSecond.Visible = !bCombo;
            labelValue.Visible = !bCombo;

            btnFirst.Image = mImage1;
            btnSecond.Image = (mCtrlType == CamOpCtrlType.TwoButtons || (bTwoState && mCurrentValueIndex == 1)) ? mImage2 : mImage1;
            object displayValue = GetDisplayValue(mCurrentValueIndex);
            labelValue.Text = (bTwoState || displayValue == null) ? "" : displayValue.ToString();

            bIgnoreComboChange = true;
            cmbValues.SelectedIndex = (mCurrentValueIndex >= 0 && mCurrentValueIndex < cmbValues.Items.Count) ? mCurrentValueIndex : -1;
            bIgnoreComboChange = false;
        }

        private void btnFirst_Click(object sender, EventArgs e)
        {
            if (mValues.Length == 0)
            {
                RaiseValueChanged(2);
            }
            else if (mCurrentValueIndex > 0)
            {
                CurrentValueIndex = mCurrentValueIndex - 1;
                RaiseValueChanged(2);
            }
        }

        private void btnSecond_Click(object sender, EventArgs e)
        {
            if (mCtrlType == CamOpCtrlType.SingleButtonTwoState)
            {
                CurrentValueIndex = (mCurrentValueIndex == 1) ? 0 : 1;
                RaiseValueChanged(1);
            }
            else if (mCtrlType == CamOpCtrlType.SingleButton || mValues.Length == 0)
            {
                RaiseValueChanged(1);
            }
            else if (mCurrentValueIndex < mValues.Length - 1)
            {
                CurrentValueIndex = mCurrentValueIndex + 1;
                RaiseValueChanged(1);
            }
        }

        private void cmbValues_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!bIgnoreComboChange)
            {
                mCurrentValueIndex = cmbValues.SelectedIndex;
                RaiseValueChanged(1);
            }
        }

        private void InitializeComponent()
        {
            this.labelCaption = new System.Windows.Forms.Label();
            this.btnFirst = new System.Windows.Forms.Button();
            this.labelValue = new System.Windows.Forms.Label();
            this.btnSecond = new System.Windows.Forms.Button();
            this.cmbValues = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            this.labelCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelCaption.Location = new System.Drawing.Point(0, 0);
            this.labelCaption.Name = "labelCaption";
            this.labelCaption.Size = new System.Drawing.Size(113, 15);
            this.labelCaption.TabIndex = 0;
            // 
            // btnFirst
            // 
            this.btnFirst.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnFirst.Location = new System.Drawing.Point(2, 16);
            this.btnFirst.Name = "btnFirst";
            this.btnFirst.Size = new System.Drawing.Size(24, 24);
            this.btnFirst.TabIndex = 1;
            this.btnFirst.Click += new System.EventHandler(this.btnFirst_Click);
            // 
            // labelValue
            // 
            this.labelValue.Location = new System.Drawing.Point(26, 16);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(60, 24);
            this.labelValue.TabIndex = 2;
            this.labelValue.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnSecond
            // 
            this.btnSecond.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSecond.Location = new System.Drawing.Point(86, 16);
            this.btnSecond.Name = "btnSecond";
            this.btnSecond.Size = new System.Drawing.Size(24, 24);
            this.btnSecond.TabIndex = 3;
            this.btnSecond.Click += new System.EventHandler(this.btnSecond_Click);
            // 
            // cmbValues
            // 
            this.cmbValues.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbValues.Location = new System.Drawing.Point(2, 17);
            this.cmbValues.Name = "cmbValues";
            this.cmbValues.Size = new System.Drawing.Size(108, 21);
            this.cmbValues.TabIndex = 4;
            this.cmbValues.SelectedIndexChanged += new System.EventHandler(this.cmbValues_SelectedIndexChanged);
            // 
            // CamOpCtrl
            // 
            this.Controls.Add(this.cmbValues);
            this.Controls.Add(this.btnSecond);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.btnFirst);
            this.Controls.Add(this.labelCaption);
            this.Dock = System.Windows.Forms.DockStyle.Top;
            this.Name = "CamOpCtrl";
            this.Size = new System.Drawing.Size(113, 44);
            this.ResumeLayout(false);
        }
    }
}
