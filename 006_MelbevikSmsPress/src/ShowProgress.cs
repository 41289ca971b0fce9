/*
 * Shows a fixed-size window with a status label and a progress bar that other threads can update.
 * The public UpdateProgressState overloads fill any missing texts with null and pass them through
 * Invoke on updateProgressDelegate, which the constructor binds to UpdateProgress. At 100 the Hide
 * button becomes Close, and OnFatalError forces that state with a failure text. Every close is
 * cancelled unless DoClose sets doclose first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Melbevik.SmsPress
{
	public class ShowProgress : Form
	{
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Button stopButton;
		private System.Windows.Forms.Button hideButton;
		private System.Windows.Forms.Label activityLabel;
		
		public string errorMessage
		{
			get { return m_msg;}
			set{m_msg = value;}
		}
		private string m_msg = "";

		public delegate void UpdateProgressDelegate(int progressValue, string actionText, string activityText);
		public ShowProgress.UpdateProgressDelegate updateProgressDelegate;

		public delegate void OnStopDelegate();
		public ShowProgress.OnStopDelegate onStopDelegate;

		public delegate void OnFatalErrorDelegate(string errorDescription);
		public ShowProgress.OnFatalErrorDelegate onFatalErrorDelegate;

		public delegate void OnSendDelegate();
		public ShowProgress.OnSendDelegate onSendDelegate;

		public delegate void OnMessageFailedDelegate(bool isStopped);
		public ShowProgress.OnMessageFailedDelegate onMessageFailedDelegate;

		/// <summary>
		/// The sender this window shows; its Stop button stops it.
		/// </summary>
		public MessageMTSender MessageMTSender;

		private bool doclose = false;

		private System.ComponentModel.Container components = null;
		public bool canClose = false;

		public ShowProgress()
		{
                         InitializeComponent();
			// UpdateProgressState invokes whatever updateProgressDelegate holds, so this binding
			// sends every update to UpdateProgress.
			updateProgressDelegate = new UpdateProgressDelegate(UpdateProgress);
			onFatalErrorDelegate = new OnFatalErrorDelegate(OnFatalError);
			onSendDelegate = new OnSendDelegate(OnSend);
			onStopDelegate = new OnStopDelegate(OnStop);
			onMessageFailedDelegate = new OnMessageFailedDelegate(OnMessageFailed);
		}
		
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
                        base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ShowProgress));
			this.activityLabel = new System.Windows.Forms.Label();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.stopButton = new System.Windows.Forms.Button();
			this.hideButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// activityLabel
			// 
			this.activityLabel.Location = new System.Drawing.Point(8, 7);
			this.activityLabel.Name = "activityLabel";
			this.activityLabel.Size = new System.Drawing.Size(376, 16);
			this.activityLabel.TabIndex = 0;
			this.activityLabel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// progressBar
			// 
			this.progressBar.Location = new System.Drawing.Point(13, 32);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(376, 16);
			this.progressBar.TabIndex = 2;
			// 
			// stopButton
			// 
			this.stopButton.Location = new System.Drawing.Point(136, 48);
			this.stopButton.Name = "stopButton";
			this.stopButton.TabIndex = 1;
			this.stopButton.Text = "&Stop";
			this.stopButton.Visible = false;
			this.stopButton.Click += new System.EventHandler(this.stopButton_Click);
			// 
			// hideButton
			// 
			this.hideButton.Location = new System.Drawing.Point(256, 48);
			this.hideButton.Name = "hideButton";
			this.hideButton.TabIndex = 2;
			this.hideButton.Text = "&Hide";
			this.hideButton.Visible = false;
			this.hideButton.Click += new System.EventHandler(this.hideButton_Click);
			// 
			// ShowProgress
			// 
			this.AcceptButton = this.stopButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(403, 71);
			this.Controls.Add(this.hideButton);
			this.Controls.Add(this.stopButton);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.activityLabel);
			this.FormBorderStyle = FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
                        this.Name = "ShowProgress";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "e-txt";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.ShowProgress_Closing);
			this.ResumeLayout(false);

		}
		private void UpdateProgress(int progressValue, string actionText, string activityText)
		{
			// Minimum and Maximum keep their defaults of 0 and 100, and ProgressBar throws
			// ArgumentOutOfRangeException outside that range, so progressValue must lie in 0..100.
			progressBar.Value = progressValue;
			// A null activityText keeps the current label text, so UpdateProgressState(40) only
			// moves the bar.
			if (activityText != null) this.activityLabel.Text = activityText;

               if (this.progressBar.Value == 100)
			{
				this.hideButton.Text = "&Close";
				this.canClose = true;
			}
			else
			{
				this.hideButton.Text = "&Hide";
			}
		}
		private void OnFatalError(string errorDescription)
		{
			UpdateProgress(100, errorDescription, "Message send/receive failed.");
			// Disable stop button
			this.stopButton.Enabled = false;
		}
		/// <summary>
		/// A new send/receive run starts: the bar is reset and Stop and Hide are offered.
		/// </summary>
		private void OnSend()
		{
			this.stopButton.Visible = true;
			this.stopButton.Enabled = true;
			this.hideButton.Visible = true;
			UpdateProgress(0, null, "");
		}
		private void OnStop()
		{
			UpdateProgress(100, null, "Message send/receive stopped.");
			this.stopButton.Enabled = false;
		}
		/// <summary>
		/// Some messages failed: the run ends showing the reason in errorMessage, if any.
		/// </summary>
		private void OnMessageFailed(bool isStopped)
		{
			if (isStopped)
				OnStop();
			else
				UpdateProgress(100, null, errorMessage != "" ? errorMessage : "Message send/receive failed.");
			this.stopButton.Enabled = false;
		}
		private void stopButton_Click(object sender, System.EventArgs e)
		{
			// Disable stop button
			this.stopButton.Enabled = false;
			if (MessageMTSender != null)
				MessageMTSender.Stop();
		}
		private void hideButton_Click(object sender, System.EventArgs e)
		{
			// At 100 Close ends the window (the next run makes a new one); below 100 the window is only
			// hidden, which keeps its state for a later Show.
			if (this.progressBar.Value == 100) this.DoClose();
			else this.Hide();
		}
		private void tbDesc_TextChanged(object sender, System.EventArgs e)
		{
		}

		public void UpdateProgressState(int progressValue)
		{
			UpdateProgressState(progressValue, null, null);
		}

		private void ShowProgress_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// This cancels every close request, including the title-bar button, until DoClose has
			// set doclose.
			if(!doclose) e.Cancel = true;
		}

		public void DoClose()
		{
			// The flag must be set before Close so that ShowProgress_Closing lets the close
			// through.
			doclose = true;
			this.Close();
		}

		public void UpdateProgressState(int progressValue, string actionText)
		{
			UpdateProgressState(progressValue, actionText, null);
		}
		
		public void UpdateProgressState(int progressValue, string actionText, string activityText)
		{
			// Invoke blocks the calling thread until UpdateProgress finishes on the UI thread, and
			// it needs the window handle to exist.
			Invoke(updateProgressDelegate, new object[]{progressValue, actionText, activityText});
			}
	}
}
