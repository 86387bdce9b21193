#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MoteurRT {
    public partial class FormMain : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        [AccessedThroughProperty("richTextBoxOutput")]
        private System.Windows.Forms.RichTextBox _richTextBoxOutput;

        [AccessedThroughProperty("buttonChoixXML")]
        private System.Windows.Forms.Button _buttonChoixXML;

        [AccessedThroughProperty("progressBarCalcul")]
        private System.Windows.Forms.ProgressBar _progressBarCalcul;

        [AccessedThroughProperty("BackgroundWorker1")]
        private System.ComponentModel.BackgroundWorker _BackgroundWorker1;

        [AccessedThroughProperty("labelPath")]
        private System.Windows.Forms.Label _labelPath;

        [AccessedThroughProperty("labelErreur")]
        private System.Windows.Forms.Label _labelErreur;

        [AccessedThroughProperty("linkLabelNews")]
        private System.Windows.Forms.Label _linkLabelNews;

        // Form remplace la méthode Dispose pour nettoyer la liste des composants.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        // REMARQUE : la procédure suivante est requise par le Concepteur Windows Form
        // Elle peut être modifiée en utilisant le Concepteur Windows Form.  
        // Ne la modifiez pas en utilisant l'éditeur de code.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.richTextBoxOutput = new System.Windows.Forms.RichTextBox();
            this.buttonChoixXML = new System.Windows.Forms.Button();
            this.progressBarCalcul = new System.Windows.Forms.ProgressBar();
            this.BackgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.labelPath = new System.Windows.Forms.Label();
            this.labelErreur = new System.Windows.Forms.Label();
            this.linkLabelNews = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // richTextBoxOutput
            // 
            this.richTextBoxOutput.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBoxOutput.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxOutput.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxOutput.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.richTextBoxOutput.ForeColor = System.Drawing.Color.Black;
            this.richTextBoxOutput.Location = new System.Drawing.Point(0, 165);
            this.richTextBoxOutput.Name = "richTextBoxOutput";
            this.richTextBoxOutput.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedVertical;
            this.richTextBoxOutput.ShowSelectionMargin = true;
            this.richTextBoxOutput.Size = new System.Drawing.Size(624, 277);
            this.richTextBoxOutput.TabIndex = 13;
            this.richTextBoxOutput.Text = "";
            this.richTextBoxOutput.UseWaitCursor = true;
            // 
            // buttonChoixXML
            // 
            this.buttonChoixXML.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(71)))), ((int)(((byte)(152)))));
            this.buttonChoixXML.Location = new System.Drawing.Point(251, 205);
            this.buttonChoixXML.Name = "buttonChoixXML";
            this.buttonChoixXML.Size = new System.Drawing.Size(88, 35);
            this.buttonChoixXML.TabIndex = 14;
            this.buttonChoixXML.Text = "Choisir le projet XML";
            this.buttonChoixXML.UseVisualStyleBackColor = true;
            this.buttonChoixXML.UseWaitCursor = true;
            this.buttonChoixXML.Visible = false;
            // 
            // progressBarCalcul
            // 
            this.progressBarCalcul.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressBarCalcul.Location = new System.Drawing.Point(0, 148);
            this.progressBarCalcul.Maximum = 10000;
            this.progressBarCalcul.Name = "progressBarCalcul";
            this.progressBarCalcul.Size = new System.Drawing.Size(624, 17);
            this.progressBarCalcul.Step = 1;
            this.progressBarCalcul.TabIndex = 15;
            this.progressBarCalcul.UseWaitCursor = true;
            // 
            // labelPath
            // 
            this.labelPath.BackColor = System.Drawing.Color.White;
            this.labelPath.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(71)))), ((int)(((byte)(152)))));
            this.labelPath.Location = new System.Drawing.Point(23, 337);
            this.labelPath.Name = "labelPath";
            this.labelPath.Size = new System.Drawing.Size(481, 34);
            this.labelPath.TabIndex = 17;
            this.labelPath.Text = "...";
            this.labelPath.UseWaitCursor = true;
            this.labelPath.Visible = false;
            // 
            // labelErreur
            // 
            this.labelErreur.BackColor = System.Drawing.Color.Transparent;
            this.labelErreur.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelErreur.ForeColor = System.Drawing.Color.Red;
            this.labelErreur.Location = new System.Drawing.Point(298, 46);
            this.labelErreur.Name = "labelErreur";
            this.labelErreur.Size = new System.Drawing.Size(289, 37);
            this.labelErreur.TabIndex = 19;
            this.labelErreur.TabStop = true;
            this.labelErreur.Text = "Erreur : Fermez la fenêtre et corrigez votre projet";
            this.labelErreur.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelErreur.UseWaitCursor = true;
            this.labelErreur.Visible = false;
            // 
            // linkLabelNews
            // 
            this.linkLabelNews.BackColor = System.Drawing.Color.Transparent;
            this.linkLabelNews.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelNews.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.linkLabelNews.ForeColor = System.Drawing.Color.Black;
            this.linkLabelNews.Location = new System.Drawing.Point(0, 0);
            this.linkLabelNews.Name = "linkLabelNews";
            this.linkLabelNews.Size = new System.Drawing.Size(624, 148);
            this.linkLabelNews.TabIndex = 20;
            this.linkLabelNews.TabStop = true;
            this.linkLabelNews.Text = "...";
            this.linkLabelNews.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.linkLabelNews.UseWaitCursor = true;
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(624, 442);
            this.Controls.Add(this.richTextBoxOutput);
            this.Controls.Add(this.labelErreur);
            this.Controls.Add(this.progressBarCalcul);
            this.Controls.Add(this.labelPath);
            this.Controls.Add(this.buttonChoixXML);
            this.Controls.Add(this.linkLabelNews);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Moteur RT";
            this.UseWaitCursor = true;
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.RichTextBox richTextBoxOutput
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._richTextBoxOutput;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._richTextBoxOutput = value;
            }
        }

        private System.Windows.Forms.Button buttonChoixXML
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._buttonChoixXML;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = this.buttonChoixXML_Click;
                if (this._buttonChoixXML != null)
                {
                    this._buttonChoixXML.Click -= handler;
                }
                this._buttonChoixXML = value;
                if (this._buttonChoixXML != null)
                {
                    this._buttonChoixXML.Click += handler;
                }
            }
        }

        private System.Windows.Forms.ProgressBar progressBarCalcul
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._progressBarCalcul;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._progressBarCalcul = value;
            }
        }

        internal virtual global::System.ComponentModel.BackgroundWorker BackgroundWorker1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._BackgroundWorker1;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                RunWorkerCompletedEventHandler handler = this.BackgroundWorker1_RunWorkerCompleted;
                DoWorkEventHandler handler2 = this.BackgroundWorker1_DoWork;
                if (this._BackgroundWorker1 != null)
                {
                    this._BackgroundWorker1.RunWorkerCompleted -= handler;
                    this._BackgroundWorker1.DoWork -= handler2;
                }
                this._BackgroundWorker1 = value;
                if (this._BackgroundWorker1 != null)
                {
                    this._BackgroundWorker1.RunWorkerCompleted += handler;
                    this._BackgroundWorker1.DoWork += handler2;
                }
            }
        }

        private System.Windows.Forms.Label labelPath
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._labelPath;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._labelPath = value;
            }
        }

        private System.Windows.Forms.Label labelErreur
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._labelErreur;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._labelErreur = value;
            }
        }

        private System.Windows.Forms.Label linkLabelNews
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return this._linkLabelNews;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                this._linkLabelNews = value;
            }
        }
    }
}
#pragma warning restore 1591
