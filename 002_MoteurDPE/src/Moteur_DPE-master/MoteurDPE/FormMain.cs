/*
 * Runs the calculation for the XML project named by the first command-line argument, shows its
 * progress and messages, and sets the process exit code from the outcome. Once the form is shown
 * it stores that path and starts the background worker. DoWork sends buttonRUN_Click back onto the
 * window thread, where APIFacade reads the XML, runs, and writes its output beside the input.
 * OnEventMessageReceived and OnEventTimerReceived take text and progress ticks. Closing the form
 * ends the process with the current exit code.
 */
using DPE;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MoteurDPE;
using MoteurDPE.My;
using MoteurDPE.My.Resources;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace MoteurDPE
{
	[DesignerGenerated]
	public class FormMain : Form
	{
		/// <summary>
		/// Path from CommandLineArgs[0]; its directory plus a backslash becomes the output path.
		/// </summary>
		private string filename;

		/// <summary>
		/// Time of tick 1, the base for the remaining-time estimate.
		/// </summary>
		private DateTime Depart;

		/// <summary>
		/// Time of the last label refresh, used to refresh at most every 500 ms.
		/// </summary>
		private DateTime DepartPrec;

		/// <summary>
		/// Stays false until tick 1 has set Depart, so no estimate uses an unset start time.
		/// </summary>
		private bool AfficheTemps;

		private IContainer components;

		[AccessedThroughProperty("richTextBoxOutput")]
		private RichTextBox _richTextBoxOutput;

		[AccessedThroughProperty("buttonChoixXML")]
		private Button _buttonChoixXML;

		[AccessedThroughProperty("progressBarCalcul")]
		private ProgressBar _progressBarCalcul;

		[AccessedThroughProperty("BackgroundWorker1")]
		private BackgroundWorker _BackgroundWorker1;

		[AccessedThroughProperty("labelPath")]
		private Label _labelPath;

		[AccessedThroughProperty("labelErreur")]
		private Label _labelErreur;

		[AccessedThroughProperty("linkLabelNews")]
		private Label _linkLabelNews;

		/// <summary>
		/// The control properties' setters attach Click, DoWork and RunWorkerCompleted when
		/// InitializeComponent assigns the controls.
		/// </summary>
		public FormMain()
		{
			base.Shown += new EventHandler(this.FormMain_Shown);
			base.FormClosing += new FormClosingEventHandler(this.FormMain_FormClosing);
			base.Load += new EventHandler(this.FormMain_Load);
			this.AfficheTemps = false;
			this.InitializeComponent();
		}

		public void OnEventMessageReceived(object sender, string Chaine)
		{
			this.richTextBoxOutput.AppendText(Chaine + "\r");
			this.richTextBoxOutput.ScrollToCaret();
			// The calculation runs on the window thread, so Update forces a repaint that the
			// blocked message loop would not do.
			base.Update();
		}

		public void OnEventTimerReceived(object sender, int ATSimul, int aDureeSimul)
		{
            progressBarCalcul.Maximum = aDureeSimul;
            progressBarCalcul.Value = ATSimul;
			if (ATSimul == 1)
			{
				this.Depart = DateAndTime.Now;
				this.AfficheTemps = true;
				this.DepartPrec = this.Depart;
			}
			if (DateAndTime.Now.Subtract(this.DepartPrec).TotalMilliseconds > 500)
			{
				// The estimate is shown only strictly after tick 1 and before the last tick;
				// outside that range the label is cleared.
				if (ATSimul > 1 & ATSimul < checked(aDureeSimul - 1) & this.AfficheTemps)
				{
					double lEcoule_ms = DateAndTime.Now.Subtract(this.Depart).TotalMilliseconds;
					// Projects total time from the average per tick, subtracts elapsed time and
					// adds one second. Example: 10000 ms elapsed at tick 100 of 1000 gives
					// 10000/100*1000 - 10000 + 1000 = 91000 ms.
					double lReste_ms = lEcoule_ms / ATSimul * aDureeSimul - lEcoule_ms + 1E+3;
					// Floors to whole seconds, so 91000 ms gives 91. The next lines split that
					// into 1 mn 31 s.
					int lSecondes = checked((int)Math.Round(Conversion.Int(checked(lReste_ms / 1E+3))));
					int lMinutes = lSecondes / 60;
					lSecondes = checked(lSecondes % 60);
					int lHeures = lMinutes / 60;
					lMinutes = checked(lMinutes % 60);
					string lTemps_Restant = "";
					if (lHeures > 0)
					{
						lTemps_Restant = lTemps_Restant + Conversions.ToString(lHeures) + " h ";
					}
					if (lMinutes > 0)
					{
						lTemps_Restant = lTemps_Restant + Conversions.ToString(lMinutes) + " mn ";
					}
					// Seconds are written when non-zero or when nothing else was, so the text
					// reads "0 s" rather than staying blank.
					if (lSecondes > 0 | Operators.CompareString(lTemps_Restant, "", false) == 0)
					{
						lTemps_Restant = lTemps_Restant + Conversions.ToString(lSecondes) + " s ";
					}
					lTemps_Restant = "Temps restant : " + lTemps_Restant;
					this.linkLabelNews.Text = lTemps_Restant;
					this.DepartPrec = DateAndTime.Now;
				}
				else
				{
					this.linkLabelNews.Text = "";
				}
			}
			base.Update();
		}
        


		public void AfficheChemin()
		{
			this.labelPath.Text = this.filename;
		}

		private void buttonChoixXML_Click(object sender, EventArgs e)
		{
		}

		private void buttonRUN_Click(object sender, EventArgs e)
		{
			this.richTextBoxOutput.Clear();
			// Starts at 1 and becomes 0 only after writeSortie returns, so any exception leaves 1.
			Environment.ExitCode = 1;
			try
			{
				APIFacade aPIFacade = new APIFacade()
				{
					Output_path = string.Concat(Path.GetDirectoryName(this.filename), "\\")
				};
				base.Update();
				this.linkLabelNews.Text = "Chargement projet";
				this.richTextBoxOutput.AppendText("Chargement du fichier XML du projet\r");
				base.Update();
				// Order matters: Run works on what readXml loaded, and writeSortie writes Run's
				// results to Output_path.
				aPIFacade.readXml(this.filename);
				aPIFacade.Run();
				aPIFacade.writeSortie();
				Environment.ExitCode = 0;
			}
			catch (Exception exception)
			{
                // Shows the message and the error label; the form stays open unless
                // RunWorkerCompleted finds the output file.
                ProjectData.SetProjectError(exception);
				Exception exception2 = exception;
				this.richTextBoxOutput.AppendText("\r");
				this.richTextBoxOutput.AppendText(string.Concat(exception2.Message, "\r"));
				this.labelErreur.Visible = true;
				Environment.ExitCode = 1;
				ProjectData.ClearProjectError();
			}
		}

		private void FormMain_Shown(object sender, EventArgs e)
		{
			Environment.ExitCode = 0;
			// Turns off the check that rejects control access from other threads.
			Control.CheckForIllegalCrossThreadCalls = false;
			// Throws if no argument was passed.
			this.filename = MyProject.Application.CommandLineArgs[0];
			if (!this.BackgroundWorker1.IsBusy)
			{
				this.BackgroundWorker1.RunWorkerAsync();
			}
		}

		private void BackgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
		{
			// Sous Mono, les contrôles ne supportent pas les appels d'un autre thread : calcul sur celui de la fenêtre
			base.Invoke(new Action(() => this.buttonRUN_Click(RuntimeHelpers.GetObjectValue(sender), e)));
		}

		private void BackgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			base.UseWaitCursor = false;
			// Closes on success or when the file exists; otherwise an error line is added and the
			// window stays open.
			if (Environment.ExitCode == 0 | File.Exists(this.filename + "\\Sortie_DOETest.xml"))
			{
				Environment.ExitCode = 0;
				base.Close();
			}
			else
			{
				this.richTextBoxOutput.AppendText("Erreur dans le moteur de calcul\r");
			}
		}

		private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (this.BackgroundWorker1.IsBusy)
			{
				// Closing while the worker is still busy reports code 2.
				Environment.ExitCode = 2;
			}
			// Ends the process here, so closing the window always exits with the current code.
			Environment.Exit(Environment.ExitCode);
		}

		private void FormMain_Load(object sender, EventArgs e)
		{
		}

		[DebuggerNonUserCode]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[DebuggerStepThrough]
		private void InitializeComponent()
		{
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FormMain));
            this.richTextBoxOutput = new RichTextBox();
            this.buttonChoixXML = new Button();
            this.progressBarCalcul = new ProgressBar();
            this.BackgroundWorker1 = new BackgroundWorker();
            this.labelPath = new Label();
            this.labelErreur = new Label();
            this.linkLabelNews = new Label();
            base.SuspendLayout();
            this.richTextBoxOutput.BackColor = SystemColors.Window;
            this.richTextBoxOutput.BorderStyle = BorderStyle.None;
            this.richTextBoxOutput.Dock = DockStyle.Fill;
            this.richTextBoxOutput.Font = new Font("Tahoma", 11f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            this.richTextBoxOutput.ForeColor = Color.Black;
            this.richTextBoxOutput.Location = new Point(0, 206);
            this.richTextBoxOutput.Name = "richTextBoxOutput";
            this.richTextBoxOutput.ScrollBars = RichTextBoxScrollBars.ForcedVertical;
            this.richTextBoxOutput.ShowSelectionMargin = true;
            this.richTextBoxOutput.Size = new Size(624, 236);
            this.richTextBoxOutput.TabIndex = 13;
            this.richTextBoxOutput.Text = "";
            this.richTextBoxOutput.UseWaitCursor = true;
            this.buttonChoixXML.ForeColor = Color.FromArgb(0, 71, 152);
            this.buttonChoixXML.Location = new Point(251, 205);
            this.buttonChoixXML.Name = "buttonChoixXML";
            this.buttonChoixXML.Size = new Size(88, 35);
            this.buttonChoixXML.TabIndex = 14;
            this.buttonChoixXML.Text = "Choisir le projet XML";
            this.buttonChoixXML.UseVisualStyleBackColor = true;
            this.buttonChoixXML.UseWaitCursor = true;
            this.buttonChoixXML.Visible = false;
            this.progressBarCalcul.Dock = DockStyle.Top;
            this.progressBarCalcul.Location = new Point(0, 189);
            this.progressBarCalcul.Maximum = 10000;
            this.progressBarCalcul.Name = "progressBarCalcul";
            this.progressBarCalcul.Size = new Size(624, 17);
            this.progressBarCalcul.Step = 1;
            this.progressBarCalcul.TabIndex = 15;
            this.progressBarCalcul.UseWaitCursor = true;
            this.labelPath.BackColor = Color.White;
            this.labelPath.ForeColor = Color.FromArgb(0, 71, 152);
            this.labelPath.Location = new Point(23, 337);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new Size(481, 34);
            this.labelPath.TabIndex = 17;
            this.labelPath.Text = "...";
            this.labelPath.UseWaitCursor = true;
            this.labelPath.Visible = false;
            this.labelErreur.BackColor = Color.Transparent;
            this.labelErreur.Font = new Font("Verdana", 10f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelErreur.ForeColor = Color.Red;
            this.labelErreur.Location = new Point(351, 52);
            this.labelErreur.Name = "labelErreur";
            this.labelErreur.Size = new Size(289, 37);
            this.labelErreur.TabIndex = 19;
            this.labelErreur.TabStop = true;
            this.labelErreur.Text = "Erreur : Fermez la fenêtre et corrigez votre projet";
            this.labelErreur.TextAlign = ContentAlignment.MiddleCenter;
            this.labelErreur.UseWaitCursor = true;
            this.labelErreur.Visible = false;
            this.linkLabelNews.BackColor = Color.Transparent;
            this.linkLabelNews.Dock = DockStyle.Top;
            this.linkLabelNews.Font = new Font("Tahoma", 11f, FontStyle.Regular, GraphicsUnit.Pixel, 0);
            this.linkLabelNews.ForeColor = Color.Black;
            this.linkLabelNews.Location = new Point(0, 0);
            this.linkLabelNews.Name = "linkLabelNews";
            this.linkLabelNews.Size = new Size(624, 189);
            this.linkLabelNews.TabIndex = 20;
            this.linkLabelNews.TabStop = true;
            this.linkLabelNews.Text = "...";
            this.linkLabelNews.TextAlign = ContentAlignment.BottomCenter;
            this.linkLabelNews.UseWaitCursor = true;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.ButtonFace;
            this.BackgroundImage = (Image)Resources.DPE__PICTO_P1_DPE;
            this.BackgroundImageLayout = ImageLayout.None;
            base.ClientSize = new Size(624, 442);
            base.Controls.Add(this.richTextBoxOutput);
            base.Controls.Add(this.labelErreur);
            base.Controls.Add(this.progressBarCalcul);
            base.Controls.Add(this.labelPath);
            base.Controls.Add(this.buttonChoixXML);
            base.Controls.Add(this.linkLabelNews);
            base.DoubleBuffered = true;
            base.Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
            base.Name = "FormMain";
            base.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Lancement du calcul";
            base.UseWaitCursor = true;
            base.ResumeLayout(false);
        }

        private RichTextBox richTextBoxOutput
		{
			get
			{
				return this._richTextBoxOutput;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._richTextBoxOutput = value;
			}
		}

		private Button buttonChoixXML
		{
			get
			{
				return this._buttonChoixXML;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Moves the Click handler from the old button to the new one when the field is
				// replaced.
				EventHandler eventHandler = new EventHandler(this.buttonChoixXML_Click);
				Button button = this._buttonChoixXML;
				if (button != null)
				{
					button.Click -= eventHandler;
				}
				this._buttonChoixXML = value;
				button = this._buttonChoixXML;
				if (button != null)
				{
					button.Click += eventHandler;
				}
			}
		}

		private ProgressBar progressBarCalcul
		{
			get
			{
				return this._progressBarCalcul;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._progressBarCalcul = value;
			}
		}

		internal virtual BackgroundWorker BackgroundWorker1
		{
			get
			{
				return this._BackgroundWorker1;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				// Assigning the worker in InitializeComponent is what wires DoWork and
				// RunWorkerCompleted; replacing it moves both handlers.
				DoWorkEventHandler doWorkEventHandler = new DoWorkEventHandler(this.BackgroundWorker1_DoWork);
				RunWorkerCompletedEventHandler runWorkerCompletedEventHandler = new RunWorkerCompletedEventHandler(this.BackgroundWorker1_RunWorkerCompleted);
				BackgroundWorker backgroundWorker = this._BackgroundWorker1;
				if (backgroundWorker != null)
				{
					backgroundWorker.DoWork -= doWorkEventHandler;
					backgroundWorker.RunWorkerCompleted -= runWorkerCompletedEventHandler;
				}
				this._BackgroundWorker1 = value;
				backgroundWorker = this._BackgroundWorker1;
				if (backgroundWorker != null)
				{
					backgroundWorker.DoWork += doWorkEventHandler;
					backgroundWorker.RunWorkerCompleted += runWorkerCompletedEventHandler;
				}
			}
		}

		private Label labelPath
		{
			get
			{
				return this._labelPath;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._labelPath = value;
			}
		}

		private Label labelErreur
		{
			get
			{
				return this._labelErreur;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._labelErreur = value;
			}
		}

		private Label linkLabelNews
		{
			get
			{
				return this._linkLabelNews;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				this._linkLabelNews = value;
			}
		}
	}
}
