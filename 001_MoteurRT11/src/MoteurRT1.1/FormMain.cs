#pragma warning disable 1591

using RT2012;
using RT2012.Entree.Eex;
using RT2012.Entree;
using RT2012.Sortie;
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;

namespace MoteurRT
{
    //------------------------------------------------------------------------
    /// <summary>
    /// Calcul RT2012 Indépendant
    /// </summary>
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class FormMain : Form
    {
        #region Attributes

        private RT_Data_Projet m_RT_Data_Projet;
        /// <summary>
        /// Mode and Sensibilite come from command-line arguments 1 and 2. buttonRUN_Click maps the
        /// codes 0 to 3 onto the engine enums.
        /// </summary>
        private int Mode;
        private int Sensibilite;
        /// <summary>
        /// This holds the project folder, not a file. Entree.xml, EntreeM.xml, Sortie_ThBCE.xml and
        /// logrt.txt are all built by appending "\\" and a name to it.
        /// </summary>
        private string filename;
        private bool OptionSauvegarde;
        #endregion

        //------------------------------------------------------------------------
        /// <summary>
        /// Constructeur
        /// </summary>
        //------------------------------------------------------------------------
        public FormMain()
        {
            this.FormClosing += FormMain_FormClosing;
            this.Load += FormMain_Load;
            this.Shown += FormMain_Shown;
            AfficheTemps = false;
            InitializeComponent();
        }

        //------------------------------------------------------------------------
        /// <summary>
        /// Evènements reçus du Core en direction de l'IHM
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="Chaine"></param>
        //------------------------------------------------------------------------
        public void OnEventMessageReceived(object sender, string Chaine)
        {
            this.richTextBoxOutput.AppendText(Chaine + "\r");
            this.richTextBoxOutput.ScrollToCaret();

            // The calculation runs on the window's thread through Invoke, so the message loop is
            // blocked. Update forces the new text to paint at once.
            this.Update();
        }

        //------------------------------------------------------------------------
        /// <summary>
        /// Evènements reçus du Core en direction de l'IHM
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="Chaine"></param>
        //------------------------------------------------------------------------
        private DateTime Depart;
        private DateTime DepartPrec;
        /// <summary>
        /// This stays false until step 1 is reported, so no remaining time is estimated before
        /// Depart holds the real start time.
        /// </summary>
        private bool AfficheTemps = false;
        private string HashCode;
        public void OnEventTimerReceived(object sender, int ATSimul, int aDureeSimul)
        {
            // Maximum is set before Value. Otherwise a Value above the previous Maximum throws
            // ArgumentOutOfRangeException.
            progressBarCalcul.Maximum = aDureeSimul;
            progressBarCalcul.Value = ATSimul;

            // Step 1 marks the start of the simulation. It resets both timing references and
            // enables the estimate.
            if (ATSimul == 1) {
                Depart = DateTime.Now;
                AfficheTemps = true;
                DepartPrec = Depart;
            }

            // The label is refreshed at most every 500 ms. DepartPrec only moves when a time is
            // shown, so outside the estimate window the label is cleared on every later call.
            if (DateTime.Now.Subtract(DepartPrec).TotalMilliseconds > 500) {
                // The estimate is skipped at step 1 and at the last two steps. The ATSimul > 1
                // test also keeps the division below from dividing by zero.
                if (ATSimul > 1 && ATSimul < aDureeSimul - 1 && AfficheTemps) {

                    double SecondesRestantes = DateTime.Now.Subtract(Depart).TotalMilliseconds;
                    // This is elapsed ms scaled to the whole run, minus the time already spent,
                    // plus one second. Example: 20000 ms at step 100 of 1000 gives 20000/100*1000
                    // - 20000 + 1000 = 181000 ms.
                    SecondesRestantes = (SecondesRestantes / ATSimul * aDureeSimul) - SecondesRestantes + 1000;

                    // This is floored to whole seconds: 181000 ms becomes S = 181, Mn = 3, S = 1,
                    // H = 0, displayed as "3 mn 1 s".
                    int S = Convert.ToInt32(Math.Floor(SecondesRestantes / 1000));
                    int Mn = S / 60;
                    S = S % 60;

                    int H = Mn / 60;
                    Mn = Mn % 60;

                    string Temps = "";
                    if (H > 0) {
                        Temps = Temps + H + " h ";
                    }
                    if (Mn > 0) {
                        Temps = Temps + Mn + " mn ";
                    }
                    // Seconds are shown if non-zero, or when nothing else was written, so the text
                    // is never empty. An exact 120 s shows "2 mn " only.
                    if (S > 0 || Temps == "") {
                        Temps = Temps + S + " s ";
                    }
                    Temps = "Temps restant : " + Temps;

                    linkLabelNews.Text = Temps;
                    DepartPrec = DateTime.Now;

                } else {
                    linkLabelNews.Text = "";
                }
            }

            this.Update();
        }

        #region Events
        //------------------------------------------------------------------------
        /// <summary>
        /// Affichage du chemin du projet
        /// </summary>
        //------------------------------------------------------------------------
        public void AfficheChemin()
        {
            labelPath.Text = filename;

        }
        //------------------------------------------------------------------------
        /// <summary>
        /// Choix du projet XML (sans action)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //------------------------------------------------------------------------
        private void buttonChoixXML_Click(object sender, EventArgs e)
        {

        }

        //------------------------------------------------------------------------
        /// <summary>
        /// Calcul avec le Moteur RT
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //------------------------------------------------------------------------
        private void buttonRUN_Click(object sender, EventArgs e)
        {

            this.richTextBoxOutput.Clear();
            Environment.ExitCode = 1;

            try {
                // ------------------------------------------
                // Lecture du fichier d'entrée XML du projet
                this.linkLabelNews.Text = "Création du projet";
                m_RT_Data_Projet = new RT_Data_Projet();
                this.Update();

                this.linkLabelNews.Text = "Chargement projet";

                this.richTextBoxOutput.AppendText("Chargement du fichier XML du projet\r");
                this.Update();

                // The input file is read from the project folder. A missing or invalid file throws
                // and lands in the catch below.
                m_RT_Data_Projet.Load_From_XMLFile(filename + "\\Entree.xml");

                // ------------------------------------------
                // Mode de calcul : changement livré par l'interface
                switch (Mode) {
                    // A code outside 0 to 3 matches no case, and the mode read from Entree.xml is
                    // kept.
                    case 0:
                        m_RT_Data_Projet.Simu.Mode = RT_Mode_de_calcul.Residentiel_base_Tic_sur_Bbio;
                        break;
                    case 1:
                        m_RT_Data_Projet.Simu.Mode = RT_Mode_de_calcul.NonResidentiel_ConsoConventionnelle_sur_Cep;
                        break;
                    case 2:
                        m_RT_Data_Projet.Simu.Mode = RT_Mode_de_calcul.NonResidentiel_ConsoEtalon_sur_Cep;
                        break;
                    case 3:
                        m_RT_Data_Projet.Simu.Mode = RT_Mode_de_calcul.NonResidentiel_Exigence_resultat;
                        break;
                }

                // ------------------------------------------
                // Options du calcul : changement livré par l'interface

                switch (Sensibilite) {
                    // A code outside 0 to 3 matches no case, and the sensitivity read from
                    // Entree.xml is kept.
                    case 0:
                        m_RT_Data_Projet.Simu.Option_Sensibilite = E_Option_Sensibilite.Sans_modification;
                        break;
                    case 1:
                        m_RT_Data_Projet.Simu.Option_Sensibilite = E_Option_Sensibilite.Adjacents;
                        break;
                    case 2:
                        m_RT_Data_Projet.Simu.Option_Sensibilite = E_Option_Sensibilite.Inertie_Lourde;
                        break;
                    case 3:
                        m_RT_Data_Projet.Simu.Option_Sensibilite = E_Option_Sensibilite.Inertie_Locale;
                        break;
                }

                // ------------------------------------------
                // Sauvegarde du fichier d'entrée (version moteur)
                if (OptionSauvegarde) {
                    // With /S, only the engine-version input is written and no calculation runs.
                    // RunWorkerCompleted then accepts success without Sortie_ThBCE.xml.
                    this.linkLabelNews.Text = "Sauvegarde du fichier d'entrée (version moteur)";
                    this.richTextBoxOutput.AppendText("Sauvegarde du fichier d'entrée (version moteur)");
                    m_RT_Data_Projet.Write_XMLFile_From_Path(filename + "\\EntreeM.xml");
                
                } else {

                    // ------------------------------------------
                    // INFO
                    string strMode = m_RT_Data_Projet.Simu.Mode.ToString();

                    this.linkLabelNews.Text = "Lancement du calcul RT";
                    this.richTextBoxOutput.AppendText("-> Lancement du calcul RT2012, mode " + strMode.Replace("_", "-") + "\r\n");
                    this.richTextBoxOutput.ScrollToCaret();
                    this.Update();

                    // ------------------------------------------
                    // Création de l'objet RT_Facade
                    // "Extensions" : le moteur ajoutera une extension aux propriétés dont on attribue le nom
                    // Ainsi les éléments calculés seront plus affichés dans ThBCE où on ne le souhaite pas
                    RT_Facade RT_Facade1 = new RT_Facade("Extensions");

                    RT_Facade1.Is_AutoWriting_XMLFile = true;

                    // On rattache à ce objet les méthodes du formulaire pour les messages et l'avancement du calcul
                    RT_Facade1.ReceiveStatusMessage += OnEventMessageReceived;
                    // Both handlers touch controls. They run on the window's thread here because
                    // buttonRUN_Click is called through Invoke.
                    RT_Facade1.ReceiveTimeStep += OnEventTimerReceived;

                    // Suppression du fichier de sortie XML s'il existe déjà
                    File.Delete(filename + "\\Sortie_ThBCE.xml");

                    this.richTextBoxOutput.AppendText("Version du moteur : " + RT_Facade1.VersionRT2012 + "\r\n");

                    // Lancement du calcul
                    My.MyProject.Computer.FileSystem.CurrentDirectory = filename;
                    // The current directory is the project folder during the run. Sortie_ThBCE.xml
                    // was deleted just above, so its presence afterwards is what
                    // RunWorkerCompleted takes as proof that this run produced it.
                    RT_Data_Sortie_Projet RT_Data_Sortie_Projet1 = RT_Facade1.Run_From_Project(m_RT_Data_Projet);

                    this.richTextBoxOutput.AppendText("Ecriture du fichier de résultat\r");
                    this.richTextBoxOutput.ScrollToCaret();

                    // ------------------------------------------
                    // Affichage des résultats

                    if (m_RT_Data_Projet.Simu.Mode == RT_Mode_de_calcul.Residentiel_base_Tic_sur_Bbio) {
                        // Results are printed only for these two modes, one line per building in
                        // the collection. The two other non-residential modes print nothing but
                        // still succeed.
                        for (int i = 0; i < RT_Data_Sortie_Projet1.Data_Sortie_Batiment_B_Collection.Count; i++) {
                            // ToString("0.00") uses the current culture's decimal separator.
                            this.richTextBoxOutput.AppendText("Résultat (" + strMode.Replace("_", "-") + ") : " + RT_Data_Sortie_Projet1.Data_Sortie_Batiment_B_Collection[i].O_Bbio_pts_annuel.ToString("0.00") + " Points\r\n");
                            this.richTextBoxOutput.ScrollToCaret();
                        }

                    } else if (m_RT_Data_Projet.Simu.Mode == RT_Mode_de_calcul.NonResidentiel_ConsoConventionnelle_sur_Cep) {
                        for (int i = 0; i < RT_Data_Sortie_Projet1.Data_Sortie_Batiment_C_Collection.Count; i++) {
                            this.richTextBoxOutput.AppendText("Résultat (" + strMode.Replace("_", "-") + ") : " + RT_Data_Sortie_Projet1.Data_Sortie_Batiment_C_Collection[i].O_Cep_annuel.ToString("0.00") + " kWh/m2/An\r\n");
                            this.richTextBoxOutput.ScrollToCaret();
                        }

                    }

                    this.linkLabelNews.Text = "Fin du calcul";

                }

                this.Update();
                // Zero is reached only if nothing in the try threw, in either the save branch or
                // the calculation branch.
                Environment.ExitCode = 0;

            } catch (Exception ex) {

                // Erreur du calcul
                this.richTextBoxOutput.AppendText("\r");
                // Only the exception message is logged. The window stays open because ExitCode 1
                // fails the test in RunWorkerCompleted, and labelErreur tells the user to close
                // it.
                this.richTextBoxOutput.AppendText(ex.Message + "\r");
                this.labelErreur.Visible = true;
                Environment.ExitCode = 1;

            }
            
            // This runs after success and failure alike, so logrt.txt always holds the output.
            // SaveFile(string) writes RTF format.
            this.richTextBoxOutput.SaveFile(filename + "\\logrt.txt");

        }

        //------------------------------------------------------------------------
        /// <summary>
        /// A l'affichage de la fenêtre, lecture des arguments et lancement du Background worker
        /// (Programmation parallèle)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //------------------------------------------------------------------------
        private void FormMain_Shown(object sender, EventArgs e)
        {

            // This starts at 0. buttonRUN_Click switches it to 1 and back to 0 only on full
            // success.
            Environment.ExitCode = 0;

            // INFO :
            // Désactivation de ce contrôle : le process qui crée l'objet RT_Facade n'est pas le même
            // que celui qui le contrôle : 2 process en parallèle
            // return inactive pour eviter l'erreur sous .net 4
            Control.CheckForIllegalCrossThreadCalls = false;

            // Chemin du fichier de projet XML
            filename = My.MyProject.Application.CommandLineArgs[0];
            // Arguments are: [0] project folder, [1] mode code, [2] sensitivity code, [3] optional
            // "/S". At least three are required. A non-numeric code throws FormatException from
            // Convert.ToInt32.
            Mode = Convert.ToInt32(My.MyProject.Application.CommandLineArgs[1]);
            Sensibilite = Convert.ToInt32(My.MyProject.Application.CommandLineArgs[2]);
            if (My.MyProject.Application.CommandLineArgs.Count > 3) {
                // The comparison is exact and case-sensitive, so "/s" does not select the save
                // option.
                OptionSauvegarde = My.MyProject.Application.CommandLineArgs[3] == "/S";
            } else {
                OptionSauvegarde = false;
            }
            
            // RunWorkerAsync throws InvalidOperationException if the worker is already running.
            // This check prevents a second start.
            if (!BackgroundWorker1.IsBusy) {
                this.BackgroundWorker1.RunWorkerAsync();
            }
             
        }

        //------------------------------------------------------------------------
        /// <summary>
        /// Calcul principal
        /// (Programmation parallèle)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //------------------------------------------------------------------------
        private void BackgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Sous Mono, les contrôles ne supportent pas les appels d'un autre thread : calcul sur celui de la fenêtre
            this.Invoke(new Action(() => this.buttonRUN_Click(sender, e)));
        }

        //------------------------------------------------------------------------
        /// <summary>
        /// Fin du traîtement Background worker
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //------------------------------------------------------------------------
        private void BackgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {

            // The wait cursor is removed whatever the outcome.
            this.UseWaitCursor = false;

            // Tout va bien quand :
            // - code erreur à 0
            // - le fichier xml de sortie a été crée

            if (Environment.ExitCode == 0 && (OptionSauvegarde || File.Exists(filename + "\\Sortie_ThBCE.xml"))) {

                Environment.ExitCode = 0;

                // Fermeture automatique de la fenêtre si tout va bien.
                this.Close();

            } else {
                // On failure the window stays open with the log so the user can read the error.
                this.richTextBoxOutput.AppendText("Erreur dans le moteur de calcul\r");
            }

        }

        //------------------------------------------------------------------------
        /// <summary>
        /// Fermeture : sortie du programme avec le code d'erreur
        /// (code 2 si le calcul est encore en cours)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        //------------------------------------------------------------------------
        private void FormMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            // Closing while the worker is still running reports code 2. Otherwise the code from
            // the run is kept.
            if (BackgroundWorker1.IsBusy) {
                Environment.ExitCode = 2;
            }

            // Environment.Exit ends the process at once with the current code. This is why the
            // Close() after a successful run also terminates the program.
            Environment.Exit(Environment.ExitCode);

        }

        private void FormMain_Load(object sender, EventArgs e)
        {
        }
        #endregion

    }
}
#pragma warning restore 1591
