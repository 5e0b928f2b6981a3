/*
 * Shows a small window whose label counts down the seconds until a timeout, then closes itself and
 * raises TimeTick. A 400 ms timer drives the countdown. Each tick is passed to the UI thread,
 * where UpdateCountdown compares the whole seconds elapsed since construction with Interval.
 * ShowMessDialog shows the window modally, or raises TimeTick at once when Interval is too short
 * to show it.
 */
namespace Win.Client.Common.Controls
{
    using System;
    using System.Media;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Timers;
    using Win.WinSkin.Controls;
    using Win.Client.Resources;

    public delegate void SetMessDelegate();

    /// <summary>
    ///  消息框，带等待时间
    /// </summary>
    public partial class MessageBoxTimer : Form
    {
        /// <summary>
        /// Raises Elapsed on a thread-pool thread, which is why its handler goes through
        /// InvokeAction.
        /// </summary>
        private System.Timers.Timer _tmr = new System.Timers.Timer();
        private WinButton _btnOk;
        private WinButton _btnActive;
        private DateTime _stime;
        /// <summary>
        /// Set just before ShowDialog so that the next refresh shows the full Interval;
        /// UpdateCountdown clears it after one use.
        /// </summary>
        private bool _isActive = false;
        private Label lbltext;
        private Label lblCaption;
        private PictureBox pictureIcon;

        public event SetMessDelegate TimeTick;
        public int Interval { get; set; }


        #region 构造函数
        public MessageBoxTimer(int Timeout)
        {
            InitializeComponent();
            this.Interval = Timeout;
            _stime = DateTime.Now;
            UpdateCountdown();
            _tmr.Interval = 400;
            _tmr.Elapsed += new System.Timers.ElapsedEventHandler(_tmr_Elapsed);
            _tmr.Start();
        }
        public MessageBoxTimer()
        {
        }
        #endregion

        public void ShowMessDialog()
        {
            // With an Interval of 1 or less, no window appears and TimeTick is raised directly.
            if (Interval > 1)
            {
                _tmr.Start();
                _isActive = true;
                this.ShowDialog();
            }
            else if (TimeTick != null)
            {
                TimeTick();
            }
        }

        #region Timer_Click
        void _tmr_Elapsed(object sender, EventArgs e)
        {
            InvokeAction(new SetMessDelegate(UpdateCountdown));
        }
        #endregion

        private void UpdateCountdown()
        {
            TimeSpan IntervalTime = DateTime.Now - _stime;
            // The value is truncated. With Interval 5, after 3.9 s second is 3 and the label shows
            // 2; from 5 s on, the timer stops, the form closes and TimeTick fires.
            var second = (int)IntervalTime.TotalSeconds;

            lbltext.Text = string.Format(Resource.timetick, _isActive ? Interval : (Interval - second));
            this._isActive = false;

            if (second < Interval)
            {
                return;
            }

            _tmr.Stop();
            this.Close();

            if (TimeTick != null)
            {
                TimeTick();
            }
        }

        /// <summary>
        /// Calls the action directly on the UI thread, and otherwise through Invoke, which blocks
        /// the timer thread until the action finishes.
        /// </summary>
        private void InvokeAction(SetMessDelegate action)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(action);
            }
            else
            {
                action();
            }
        }

        #region 初始化UI
        private void InitializeComponent()
        {
            this.Text = Resource.WinPortableSafe;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.lbltext = new System.Windows.Forms.Label();
            this._btnActive = new Win.WinSkin.Controls.WinButton();
            this._btnOk = new Win.WinSkin.Controls.WinButton();
            this.pictureIcon = new PictureBox();
            this.lblCaption = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureIcon)).BeginInit();
            this.SuspendLayout();

            this.lbltext.BackColor = Color.Transparent;
            this.lbltext.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbltext.Location = new System.Drawing.Point(119, 76);
            this.lbltext.Name = "lbltext";
            this.lbltext.Size = new System.Drawing.Size(152, 32);
            this.lbltext.TabIndex = 0;

            this._btnOk.BackColor = Color.Transparent;
            this._btnOk.BaseColor = Color.Transparent;
            this._btnOk.ControlState = Win.WinSkin.ControlState.Normal;
            this._btnOk.TextShowMode = WinSkin.TextShowMode.Default;
            this._btnOk.Location = new System.Drawing.Point(187, 164);
            this._btnOk.HoverImage = Win.Client.Resources.ImageResource.messagebox_okhover;
            this._btnOk.Name = "btnOk";
            this._btnOk.NormalImage = Win.Client.Resources.ImageResource.messagebox_oknormal;
            this._btnOk.Size = new System.Drawing.Size(84, 33);
            this._btnOk.TabIndex = 14;
            this._btnOk.Click += new System.EventHandler(btnOk_Click);

            this.pictureIcon.BackColor = Color.Transparent;
            this.pictureIcon.Image = ImageResource.messagebox_usb;
            this.pictureIcon.Location = new System.Drawing.Point(62, 71);
            this.pictureIcon.Name = "pictureIcon";
            this.pictureIcon.Size = new System.Drawing.Size(34, 52);
            this.pictureIcon.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureIcon.TabIndex = 15;
            this.pictureIcon.TabStop = false;

            this.lblCaption.BackColor = Color.Transparent;
            this.lblCaption.Font = new System.Drawing.Font("微软雅黑", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCaption.ForeColor = System.Drawing.Color.Red;
            this.lblCaption.Location = new System.Drawing.Point(119, 108);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(133, 32);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = "";

            //
            // MessageBoxTimer
            //
            this.ClientSize = new System.Drawing.Size(310, 228);
            this.Controls.Add(this.pictureIcon);
            this.Controls.Add(this._btnOk);
            this.Controls.Add(this.lblCaption);
            this.Controls.Add(this.lbltext);
            this.Name = "MessageBoxTimer";
            this.StartPosition = FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.pictureIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
            
        }

        /// <summary>
        /// Closing only hides the form. Because base.OnClosing is not called, Closing handlers
        /// attached to this form are not raised.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            this.Hide();
        }

        internal static void PlayQuestionSound()
        {
            SystemSounds.Question.Play();
        }
    }
}
