/*
 * Computes, at each simulation step, the solar radiation and daylight reaching each wall
 * orientation of one building, using the climate registered for the constructing thread. It then
 * hands the results to the windows, linear elements, PV sensors, solar loops, buffer-space walls
 * and opaque walls registered with it. Alpha and Beta (azimuth and tilt in degrees, one entry per
 * orientation) must be assigned first; Init then sizes the per-orientation arrays, and
 * UpdateValues runs once per step. Processeur_solaire fills the per-orientation arrays and packs
 * them into a flat buffer, and Fill_data_Ori reads them back and derives the corrected solar
 * height for windows. Rayonnement_Solaire_init_pas_en_cours then applies mask factors and pushes
 * values to each element. Every array shares the same orientation index, so a solar loop's Id_Ori
 * or an entry of IdOriParoiOpaques must be a valid index into Alpha.
 */
namespace COMETH.Moteur.Eex.Meteo
{
    /// <summary>
    /// Classe portant les valeur de l'environnement extérieur proche du batiment
    /// </summary>
    public class COMETH_Environnement_ProcheDuProjetCourant : RE2020.Extensions.IObjetBase,COMETH.Moteur.Cadenceur.ICadenceurObserver
    {
        #region champs privés directs
        
        /// <summary>
        /// Angle d'incidence du rayonnement direct sur les parois
        /// </summary>
        private double[] m_Theta;

        /// <summary>
        /// Diffuse radiation on walls (W/m²)
        /// </summary>
        private double[] m_Ray_Diffus_Paroi;

        /// <summary>
        /// Directional radiation on walls (W/m²)
        /// </summary>
        private double[] m_Ray_Direc_Paroi;

        /// <summary>
        /// Reflected radiation on walls (W/m²)
        /// </summary>
        private double[] m_Ray_Refl_Paroi;

        /// <summary>
        /// Diffuse illuminance on the walls (lux)
        /// </summary>
        private double[] m_Eclairement_Diffus;

        /// <summary>
        /// Direct illuminance on the walls (lux)
        /// </summary>
        private double[] m_Eclairement_Direct;

        /// <summary>
        /// Reflected illuminance on the walls (lux)
        /// </summary>
        private double[] m_Eclairement_Refl;

        /// <summary>
        /// Eclairage direct (lx)
        /// </summary>
        private double m_Edir;

        /// <summary>
        /// Eclairage diffus 
        /// </summary>
        private double m_Edif;
        /// <summary>
        /// Angle de hauteur solaire corrigé pour l'acalcul des bauies 
        /// Utilisé pour calc ISR_Baie
        /// </summary>
        private double[] m_Hs_Cor_Baie;

        /// <summary>
        /// Angle entre l'azimut de la paroi l'et zimut du soleil
        /// </summary>
        private double[] m_Alpha;

        /// <summary>
        /// Incclinaison de la paroi par rapport à l'horizontal
        /// </summary>
        private double[] m_Beta;
        /// <summary>
        /// tableau servant de porteur pour le multi thread
        /// </summary>
        private double[] m_Data_Proc_Solaire;
 

        /// <summary>
        /// Climat utilisé pour le calcul solaire
        /// </summary>
        internal COMETH.Moteur.Eex.Meteo.Climat.COMETH_ClimatDuProjetCourant mClimat;

        /// <summary>
        /// réference à une constante mathématique pi/2
        /// </summary>
        private const double m_Pi_sur_2 = (System.Math.PI / 2);

        /// <summary>
        /// réference à une constante mathématique pi/12
        /// </summary>
        private const double m_Pi_sur_12 = (System.Math.PI / 12);

        /// <summary>
        /// réference à une constante mathématique pi/180
        /// </summary>
        private const double m_Pi_sur_180 = (System.Math.PI / 180.0);

        /// <summary>
        /// réference à une constante mathématique constante mathématique 180/pi
        /// </summary>
        private const double m_180_sur_Pi = (180.0 / System.Math.PI);


        /// <summary>
        /// Rassemblement de toutes les baies de ce batiment
        /// </summary>
        private COMETH.Moteur.Bat.Baie.COMETH_Baie_Collection m_Baie_Collection;

        /// <summary>
        /// méthode contenant tous les masques déclaré dans ce batiment (d'où la nécesité d'instanciàer 1 instance par batiment).
        /// </summary>
        private COMETH.Moteur.Eex.Masque.COMETH_Masque_Collection m_Masque_Collection;

        /// <summary>
        /// méthode contenant toutes les lineaires déclaré dans ce batiment (d'où la nécesité d'instanciàer 1 instance par batiment).
        /// </summary>
        private COMETH.Moteur.Bat.Lineaire.COMETH_Lineaire_Collection m_Lineaire_Collection;
        
        /// <summary>
        /// Méthode regroupant tous les capteur pv
        /// </summary>
        private COMETH.Moteur.Pv.Photovoltaique.COMETH_Capteur_PV_Collection m_CapteurPV_Collection;
        /// <summary>
        /// Méthode regroupant toutes les boucles solaires
        /// </summary>
        private COMETH.Moteur.Sto.Eau_Chaude.COMETH_Boucle_Solaire_Collection m_Boucle_Solaire_Collection;
        /// <summary>
        /// Exterior walls of buffer spaces; Calcul_Isr_Etp_Paroi_Espace_Tampon walks it each step
        /// and sums their Isr and Etp into the totals below.
        /// </summary>
        private COMETH.Moteur.Bat.Espace_Tampon.COMETH_Paroi_Ext_Espace_Tampon_Collection m_Paroi_Ext_Espace_Tampon_Collection;
        /// <summary>
        /// Méthode regroupant toutes les parois ext_Espace_tampon
        /// </summary>
        public COMETH.Moteur.Bat.Espace_Tampon.COMETH_Paroi_Ext_Espace_Tampon_Collection Paroi_Ext_Espace_Tampon_Collection
        {
            get { return m_Paroi_Ext_Espace_Tampon_Collection; }
            set { m_Paroi_Ext_Espace_Tampon_Collection = value; }
        }

        #endregion
        #region Champs publique (attention absance de typage pour collection d épropriétés de types scalaire )

        /// <summary>
        /// Collecction de lineaire de ce batiment en cours
        /// </summary>
        public COMETH.Moteur.Bat.Lineaire.COMETH_Lineaire_Collection Lineare_Collection
        {
            get { return m_Lineaire_Collection; }
            set { m_Lineaire_Collection = value; }
        }

        /// <summary>
        /// Collecction de baies de ce batiment en cours
        /// </summary>
        public COMETH.Moteur.Bat.Baie.COMETH_Baie_Collection Baie_Collection
        {
            get { return m_Baie_Collection; }
            set { m_Baie_Collection = value; }
        }


        /// <summary>
        /// Collecction de masque de ce batiment en cours
        /// </summary>
        public COMETH.Moteur.Eex.Masque.COMETH_Masque_Collection Masque_Collection
        {
            get { return m_Masque_Collection; }
            set { m_Masque_Collection = value; }
        }

        /// <summary>
        /// Collecction de capteur photovoltaiques
        /// </summary>
        public COMETH.Moteur.Pv.Photovoltaique.COMETH_Capteur_PV_Collection CapteurPV_Collection
        {
            get { return m_CapteurPV_Collection; }
            set { m_CapteurPV_Collection = value; }
        }

        /// <summary>
        /// Collection de boucle solaire 
        /// </summary>
        public COMETH.Moteur.Sto.Eau_Chaude.COMETH_Boucle_Solaire_Collection Boucle_Solaire_Collection
        {
            get { return m_Boucle_Solaire_Collection; }
            set { m_Boucle_Solaire_Collection = value; }
        }


        #endregion

        #region Implementattion de l'interface RE2020.Extensions.IObjetBase
        public int Index
        {
            get;set;
        }

        public string Name
        {
            get;set;
        }
        #endregion

        #region Méthodes et fonctions de classe
        /// <summary>
        /// Retourne les rayonnements diffus sur la paroi
        /// </summary>
        /// <param name="id_Ori"></param>
        /// <returns></returns>
        public double Get_R_Diffus_Paroi(int id_Ori) { return this.m_Ray_Diffus_Paroi[id_Ori]; }

        /// <summary>
        /// Retourne les rayonnements directs sur la paroi
        /// </summary>
        /// <param name="id_Ori"></param>
        /// <returns></returns>
        public double Get_R_Direct_Paroi(int id_Ori) { return this.m_Ray_Direc_Paroi[id_Ori]; }


        /// <summary>
        /// Retourne les rayonnements réfléchis sur la paroi
        /// </summary>
        /// <param name="id_Ori"></param>
        /// <returns></returns>
        public double Get_R_Reflechi_Paroi(int id_Ori) { return this.m_Ray_Refl_Paroi[id_Ori]; }


        /// <summary>
        /// Retourne les rayonnements provenant de la voûte céleste
        /// </summary>
        public double Get_R_Foid_voute_celeste { get { return 5.5 * mClimat.dTeciel; } }


        /// <summary>
        /// Retourne l'éclairement diffus
        /// </summary>
        /// <param name="id_Ori"></param>
        /// <returns></returns>
        public double Get_Eclairement_Diffus(int id_Ori) { return this.m_Eclairement_Diffus[id_Ori]; }


        /// <summary>
        /// Retourne l'éclairement direct
        /// </summary>
        /// <param name="id_Ori"></param>
        /// <returns></returns>
        public double Get_Eclairement_Direct(int id_Ori) { return this.m_Eclairement_Direct[id_Ori]; }


        /// <summary>
        /// Retourne l'éclairement réfléchis
        /// </summary>
        /// <param name="id_Ori"></param>
        /// <returns></returns>
        public double Get_Eclairement_Reflechi(int id_Ori) { return this.m_Eclairement_Refl[id_Ori]; }

        /// <summary>
        /// Retourne l'angle d'incidence du rayonnement direct sur la paroi
        /// </summary>
        /// <param name="id_Ori"></param>
        /// <returns></returns>
        public double Get_Theta(int id_Ori) { return this.m_Theta[id_Ori]; }

        /// <summary>
        /// Corrected solar height per orientation, bucketed by Calcul_Hs_Corrige_Baie to 0, 15, 30,
        /// 45, 60 or 75 degrees; the getter returns the live array, so callers see each step's
        /// values in place.
        /// </summary>
        public double[] Hs_Cor_Baie { get { return m_Hs_Cor_Baie; } }

        /// <summary>
        /// Wall azimuth per orientation in degrees, compared with the climate's solar azimuth As;
        /// its length sets the orientation count, and it must be assigned before Init because
        /// alpha_beta_init reads its Length.
        /// </summary>
        public double[] Alpha { get { return m_Alpha; } set { m_Alpha = value; } }
        /// <summary>
        /// Wall tilt from horizontal per orientation in degrees (0 horizontal, 90 vertical); it is
        /// indexed alongside Alpha, so it needs at least as many entries, and orientations with
        /// equal tilt share their diffuse and reflected values in Processeur_solaire.
        /// </summary>
        public double[] Beta { get { return m_Beta; } set { m_Beta = value; } }

        /// <summary>
        /// Orientation count fixed by alpha_beta_init; Fill_data_Ori loops over it while
        /// Processeur_solaire loops over m_Alpha.Length, so Init must be called again whenever
        /// Alpha is replaced by an array of another length.
        /// </summary>
        private int m_nb_ori = 0;

        /// <summary>
        /// Running totals over the element collections, written by the Calcul_Isr_* methods; the
        /// Isr, linear, PV and solar-loop totals are zeroed at the start of their method before
        /// summing.
        /// </summary>
        private double m_Etp_Baie = 0;
        private double m_Isr_Baie = 0;
        private double m_Isr_Lineaire = 0;
        private double m_G_Capteur = 0;
        private double m_G_Boucle_Solaire = 0;

        private double m_Isr_Paroi_Espace_Tampon = 0;
        /// <summary>
        /// Holds 450 only until the first Calcul_Isr_Etp_Paroi_Espace_Tampon run, which zeroes it
        /// and replaces it with the sum of the walls' Etp; with no such walls it then stays 0.
        /// </summary>
        private double m_Etp_Paroi_Espace_Tampon = 450;

        /// <summary>
        /// Indice d'orientation de chaque paroi opaque
        /// </summary>
        public System.Collections.Generic.Dictionary<RE2020.Extensions.IMoteur_Paroi_Opaque,int> IdOriParoiOpaques { get; private set; }
        #endregion
        

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public COMETH_Environnement_ProcheDuProjetCourant()
        {
            // The climate is looked up by the id of the thread running the constructor, so the
            // object must be built on the calculation thread that registered its climate.
            int id_thread = System.Threading.Thread.CurrentThread.ManagedThreadId;
            // get_Climat throws a SimulationException when the pool has no entry for this id;
            // AddClimat stores climates under their Index, so the lookup only succeeds if a
            // climate whose Index equals this ManagedThreadId was added.
            mClimat = COMETH.Moteur.Eex.Meteo.COMETH_PoolDeClimat.get_Climat(id_thread);
            // Creates every collection empty, so Reset and the per-step foreach loops start with
            // collections rather than null.
            InitALaConstruction();
        }

        /// <summary>
        /// Méthode à la construction
        /// </summary>
        private void InitALaConstruction()
        {
            Baie_Collection = new COMETH.Moteur.Bat.Baie.COMETH_Baie_Collection();
            Masque_Collection = new COMETH.Moteur.Eex.Masque.COMETH_Masque_Collection();
            Lineare_Collection = new COMETH.Moteur.Bat.Lineaire.COMETH_Lineaire_Collection();
            CapteurPV_Collection = new COMETH.Moteur.Pv.Photovoltaique.COMETH_Capteur_PV_Collection();
            Boucle_Solaire_Collection = new COMETH.Moteur.Sto.Eau_Chaude.COMETH_Boucle_Solaire_Collection();
            Paroi_Ext_Espace_Tampon_Collection = new COMETH.Moteur.Bat.Espace_Tampon.COMETH_Paroi_Ext_Espace_Tampon_Collection();
            IdOriParoiOpaques = new System.Collections.Generic.Dictionary<RE2020.Extensions.IMoteur_Paroi_Opaque, int>();
        }



        /// <summary>
        /// Initialisation des valeurs solaires définie non variable entre deux simulations différentes
        /// </summary>
        public void Init()
        {
            // Must run after Alpha and Beta are assigned and before the first UpdateValues, since
            // it allocates every per-orientation array and the packing buffer.
            alpha_beta_init();
        }

        #region Appel à chaque simulation
        /// <summary>
        /// The three calls must stay in this order: the solar processor fills the buffer,
        /// Fill_data_Ori copies it back into the arrays read by the getters, and only then do the
        /// elements read those getters.
        /// </summary>
        public void UpdateValues(int aTsimul, int aDureeSimul)
        {
            Processeur_solaire(aTsimul, aDureeSimul);
            Fill_data_Ori();
            Rayonnement_Solaire_init_pas_en_cours();
        }

        /// <summary>
        /// Empties every element registration and the opaque-wall index map, but keeps the climate,
        /// Alpha, Beta and the arrays sized by Init.
        /// </summary>
        internal void Reset()
        {
            
            IdOriParoiOpaques.Clear();
            Lineare_Collection.Clear();
            Baie_Collection.Clear();
            Boucle_Solaire_Collection.Clear();
            CapteurPV_Collection.Clear();
            Masque_Collection.Clear();
            Paroi_Ext_Espace_Tampon_Collection.Clear();
        }

        #endregion
        /// <summary>
        /// Sum of the buffer-space walls' Etp from the last step, or 450 before any step has run.
        /// </summary>
        public double Etp_Paroi_Espace_Tampon { get { return this.m_Etp_Paroi_Espace_Tampon; } }

        #region fonction et méthodes privées
        /// <summary>
        /// Mise en données du tableau de données solaires parois
        /// </summary>
        private void Processeur_solaire(int aTsimul, int aDureeSimul)
        {
            double lValeur_buffer = 0;
            // For each orientation, the index of the first earlier orientation with the same tilt,
            // or -1 if there is none.
            int[] lindice_init_diffus_Reflechis = new int[this.m_Alpha.Length];
            D_Calcul_Ori_Diffus_Reflechis[] lD_Calcul_Ori_Diffus_Reflechis = new D_Calcul_Ori_Diffus_Reflechis[this.m_Alpha.Length];
            D_Calcul_Ori_Diffus_Reflechis[] lD_Calcul_Ori_Diffus_Reflechis_Params = new D_Calcul_Ori_Diffus_Reflechis[2];
            // Slot 0 computes diffuse and reflected values; slot 1 copies them, because those
            // values depend only on tilt and the climate, not on azimuth.
            lD_Calcul_Ori_Diffus_Reflechis_Params[0] = new D_Calcul_Ori_Diffus_Reflechis(Processeur_Solaire_Diffus_Reflechi);
            lD_Calcul_Ori_Diffus_Reflechis_Params[1] = new D_Calcul_Ori_Diffus_Reflechis(Copy_Processeur_Solaire_Diffus_Reflechi);
            // Quadratic pairing: for Beta = [90, 90, 0, 90] the indexes become [-1, 0, -1, 0], so
            // only orientations 0 and 2 are computed in full.
            for (int i = 0; i < this.m_Alpha.Length; i++)
            {
                lindice_init_diffus_Reflechis[i] = -1;
                lD_Calcul_Ori_Diffus_Reflechis[i] = lD_Calcul_Ori_Diffus_Reflechis_Params[0];
                for (int j = 0; j < i; j++)
                {
                    // Exact double equality, so tilts must be given identically (90 and 90.0
                    // match; values from different arithmetic may not).
                    if (this.m_Beta[i] == this.m_Beta[j])
                    {
                        lindice_init_diffus_Reflechis[i] = j;
                        lD_Calcul_Ori_Diffus_Reflechis[i] = lD_Calcul_Ori_Diffus_Reflechis_Params[1];
                        break;
                    }
                }
            }
            lD_Calcul_Ori_Diffus_Reflechis_Params = null;
            // Must run before the loop, because it sets m_Edir and m_Edif, which the direct and
            // diffuse illuminance formulas read.
            this.Traitement_Environnement_Proche();
            // Slots 0 and 1 of the buffer carry the solar azimuth and height; per-orientation
            // blocks of seven values start at slot 2.
            this.m_Data_Proc_Solaire[0] = this.mClimat.As.Valeur;
            this.m_Data_Proc_Solaire[1] = this.mClimat.Hs.Valeur;
            for (int i = 0; i < this.m_Alpha.Length; i++)
            {
                this.Processeur_Solaire_Direct_Ori(i);
                // The copy source j is always below i and is processed earlier in this loop, so it
                // already holds this step's values when copied.
                lD_Calcul_Ori_Diffus_Reflechis[i](i, lindice_init_diffus_Reflechis[i]);
                // Theta is stored in the buffer in degrees rounded to 4 decimals; after
                // Fill_data_Ori reads it back, m_Theta and Get_Theta therefore hold degrees, not
                // radians.
                lValeur_buffer = System.Math.Round(COMETH_Environnement_ProcheDuProjetCourant.m_180_sur_Pi * this.m_Theta[i], 4);
                // Block layout for orientation i: direct, diffuse and reflected radiation, theta,
                // then direct, diffuse and reflected illuminance at 7i+2 to 7i+8; for i = 1 that
                // is slots 9 to 15.
                this.m_Data_Proc_Solaire[7 * i + 2] = this.m_Ray_Direc_Paroi[i];
                this.m_Data_Proc_Solaire[7 * i + 3] = this.m_Ray_Diffus_Paroi[i];
                this.m_Data_Proc_Solaire[7 * i + 4] = this.m_Ray_Refl_Paroi[i];
                this.m_Data_Proc_Solaire[7 * i + 5] = lValeur_buffer;
                this.m_Data_Proc_Solaire[7 * i + 6] = this.m_Eclairement_Direct[i];
                this.m_Data_Proc_Solaire[7 * i + 7] = this.m_Eclairement_Diffus[i];
                this.m_Data_Proc_Solaire[7 * i + 8] = this.m_Eclairement_Refl[i];
            }
            lD_Calcul_Ori_Diffus_Reflechis = null;
            lindice_init_diffus_Reflechis = null;
        }

        /// <summary>
        /// Initialisation des valeurs des données d'ooentation des parois
        /// </summary>
        private void alpha_beta_init()
        {
            // The arrays are sized by Alpha, and the buffer gets 9 slots per orientation, which
            // covers the highest index used, 7n+1, for any n of at least 1.
            if ((this.m_Alpha.Length != 0) && (this.m_Beta.Length != 0))
            {
                int tmp_a = this.m_Alpha.Length;
                this.m_Ray_Diffus_Paroi = new double[tmp_a];
                this.m_Ray_Direc_Paroi = new double[tmp_a];
                this.m_Ray_Refl_Paroi = new double[tmp_a];
                this.m_Theta = new double[tmp_a];
                this.m_Eclairement_Direct = new double[tmp_a];
                this.m_Eclairement_Diffus = new double[tmp_a];
                this.m_Eclairement_Refl = new double[tmp_a];
                this.m_nb_ori = this.m_Alpha.Length;
                this.m_Hs_Cor_Baie = new double[this.m_nb_ori];
            }
            // Zero orientations stops the simulation here, because every later step indexes these
            // arrays.
            if (this.m_nb_ori == 0)
            {
                throw new COMETH.Exceptions.SimulationException("Vous n'avez pas défini d'éléments du bâti (paroi opaque ou baie)");
            }
            int tmp_b = 9 * this.m_nb_ori;
            this.m_Data_Proc_Solaire = new double[tmp_b];
        }


        /// <summary>
        /// Traitement environnement direct extérieur et secteur d'orientation
        /// </summary>
        /// <param name="id_ori">paroi à calculer 0".."numero_paroi_max"</param>
        private void Processeur_Solaire_Direct_Ori(int id_ori)
        {
            double tmp_beta = this.m_Beta[id_ori] * COMETH_Environnement_ProcheDuProjetCourant.m_Pi_sur_180;
            double tmp_hs = this.mClimat.Hs.Valeur * COMETH_Environnement_ProcheDuProjetCourant.m_Pi_sur_180;
            // The cosine of incidence is cos(hs)·sin(β)·cos(As−α) + sin(hs)·cos(β). For a vertical
            // wall (β=90) facing the sun with hs=30°, it gives 0.866, so θ=30°. With the sun
            // behind the wall the argument is negative, Acos exceeds π/2, and Min caps θ at 90°.
            this.m_Theta[id_ori] = System.Math.Min(m_Pi_sur_2,System.Math.Acos((System.Math.Cos(tmp_hs) * System.Math.Sin(tmp_beta)*System.Math.Cos((this.mClimat.As.Valeur-this.m_Alpha[id_ori])*COMETH_Environnement_ProcheDuProjetCourant.m_Pi_sur_180)+System.Math.Sin(tmp_hs)*System.Math.Cos(tmp_beta))));
            double tmp_cos_th = System.Math.Cos(this.m_Theta[id_ori]);
            // With θ capped at π/2 the cosine is about 0, so an orientation the sun cannot see
            // receives no direct radiation or illuminance.
            this.m_Ray_Direc_Paroi[id_ori] = tmp_cos_th * this.mClimat.Idn;
            this.m_Eclairement_Direct[id_ori] = tmp_cos_th * this.m_Edir;
        }

        /// <summary>
        /// Méthode interne pour le calcul direct hors BDD
        /// </summary>
        /// <param name="iBeta"></param>
        /// <param name="iAlpha"></param>
        /// <returns></returns>
        internal double Calcul_Internal_Ray_Direct(double iBeta, double iAlpha)
        {
            double tmp_beta = iBeta * COMETH_Environnement_ProcheDuProjetCourant.m_Pi_sur_180;
            double tmp_hs = this.mClimat.Hs.Valeur * COMETH_Environnement_ProcheDuProjetCourant.m_Pi_sur_180;
            // Same incidence formula for any tilt and azimuth not tied to a stored orientation; it
            // clamps the cosine at 0 with Max instead of capping the angle, reads the climate's
            // current Hs, As and Idn, and writes no field.
            double tmp_cos_th = System.Math.Max(0.0,System.Math.Cos(tmp_hs) * System.Math.Sin(tmp_beta) * System.Math.Cos((this.mClimat.As.Valeur - iAlpha) * COMETH_Environnement_ProcheDuProjetCourant.m_Pi_sur_180) + System.Math.Sin(tmp_hs) * System.Math.Cos(tmp_beta));
            return tmp_cos_th * this.mClimat.Idn;
        }

        /// <summary>
        /// Traitement environnement diffus et réfléchi extérieur et secteur d'orientation
        /// </summary>
        /// <param name="id_ori">paroi à calculer 0".."numero_paroi_max"</param>
        /// <param name="id_ori_null">paramètre non utilisé</param>
        private void Processeur_Solaire_Diffus_Reflechi(int id_ori, int id_ori_null)
        {
            // The second parameter exists only to match the delegate signature shared with the
            // copy method.
            double tmp_cbeta = System.Math.Cos(this.m_Beta[id_ori] * COMETH_Environnement_ProcheDuProjetCourant.m_Pi_sur_180);
            double tmp_shs = System.Math.Sin(this.mClimat.Hs.Valeur * COMETH_Environnement_ProcheDuProjetCourant.m_Pi_sur_180);
            this.m_Ray_Diffus_Paroi[id_ori] = this.Calcul_Internal_Ray_Diffus(this.m_Beta[id_ori]);
            this.m_Ray_Refl_Paroi[id_ori] = this.Calcul_Internal_Ray_refl(this.m_Beta[id_ori]);
            // Diffuse and reflected illuminance reuse the radiation view factors, applied to
            // m_Edif and m_Edir instead of the climate's Idi and Idn.
            this.m_Eclairement_Diffus[id_ori] = this.m_Edif * 0.5 * (1 + tmp_cbeta);
            this.m_Eclairement_Refl[id_ori] = (this.m_Edir * tmp_shs + this.m_Edif) * 0.2 * 0.5 * (1 - System.Math.Abs(tmp_cbeta));
        }

        internal double Calcul_Internal_Ray_Diffus(double iBeta)
        {
            double tmp_cbeta = System.Math.Cos(iBeta * COMETH_Environnement_ProcheDuProjetCourant.m_Pi_sur_180);
            // Sky view factor (1+cos β)/2: a horizontal wall gets all of Idi, a vertical one half,
            // and one facing straight down none.
            return this.mClimat.Idi * 0.5 * (1 + tmp_cbeta);
        }

        internal double Calcul_Internal_Ray_refl(double iBeta)
        {
            double tmp_cbeta = System.Math.Cos(iBeta * COMETH_Environnement_ProcheDuProjetCourant.m_Pi_sur_180);
            double tmp_shs = System.Math.Sin(this.mClimat.Hs.Valeur * COMETH_Environnement_ProcheDuProjetCourant.m_Pi_sur_180);
            // Horizontal global radiation times 0.2 times (1−|cos β|)/2. A vertical wall gets a
            // tenth of (Idn·sin hs + Idi), while a horizontal one gets nothing. The absolute value
            // also gives 0 at β=180.
            return (this.mClimat.Idn * tmp_shs + this.mClimat.Idi) * 0.2 * 0.5 * (1 - System.Math.Abs(tmp_cbeta));
        }
        /// <summary>
        /// Traitement environnement diffus et réfléchi extérieur et secteur d'orientation
        /// </summary>
        /// <param name="id_ori">paroi à calculer 0".."numero_paroi_max"</param>
        /// <param name="id_ori_to_copy">paroi à calculer dont il faut copier les valeurs dans id_ori</param>
        private void Copy_Processeur_Solaire_Diffus_Reflechi(int id_ori, int id_ori_to_copy)
        {
            // Copies only tilt-dependent values; direct radiation and theta depend on azimuth and
            // are always computed per orientation.
            this.m_Ray_Diffus_Paroi[id_ori] = this.m_Ray_Diffus_Paroi[id_ori_to_copy];
            this.m_Ray_Refl_Paroi[id_ori] = this.m_Ray_Refl_Paroi[id_ori_to_copy];
            this.m_Eclairement_Diffus[id_ori] = this.m_Eclairement_Diffus[id_ori_to_copy];
            this.m_Eclairement_Refl[id_ori] = this.m_Eclairement_Refl[id_ori_to_copy];
        }

        /// <summary>
        /// Calcul du Hs corrigé
        /// </summary>
        /// <param name="aIdOri"></param>
        private void Calcul_Hs_Corrige_Baie(int aIdOri)
        {
            double tmp_hs = this.mClimat.Hs.Valeur * COMETH_Environnement_ProcheDuProjetCourant.m_Pi_sur_180;
            double tmp_cosdeltaOri = System.Math.Cos((this.mClimat.As.Valeur - this.m_Alpha[aIdOri]) * COMETH_Environnement_ProcheDuProjetCourant.m_Pi_sur_180);
            double tmp_hsCorrige = 0.0;

            //Protection contre le cos = 0
            if (tmp_cosdeltaOri != 0.0)
            {
                // Projects the solar height onto the plane normal to the wall. For hs=30° and
                // As−α=60°, tan 30°/cos 60° = 1.155, atan gives 49.1°, which falls in the 45
                // bucket.
                tmp_hsCorrige = COMETH_Environnement_ProcheDuProjetCourant.m_180_sur_Pi * System.Math.Atan(System.Math.Tan(tmp_hs) / tmp_cosdeltaOri);
            }//fin if (tmp_cosdeltaOri != 0.0

            else
            {
                // When the sun is exactly along the wall plane the projection is treated as
                // vertical.
                tmp_hsCorrige = 90;
            }

            // Buckets of 15° centred on 0 to 75. A negative corrected height, which occurs when
            // the sun is behind the wall or below the horizon, matches no branch, so the previous
            // value, initially 0, is kept.
            if ((7.5 > tmp_hsCorrige) && (0.0 <= tmp_hsCorrige))
            {
                m_Hs_Cor_Baie[aIdOri] = 0.0;
            }
            else if ((22.5 > tmp_hsCorrige) && (7.5 <= tmp_hsCorrige))
            {
                m_Hs_Cor_Baie[aIdOri] = 15.0;
            }
            else if ((37.5 > tmp_hsCorrige) && (22.5 <= tmp_hsCorrige))
            {
                m_Hs_Cor_Baie[aIdOri] = 30.0;
            }
            else if ((52.5 > tmp_hsCorrige) && (37.5 <= tmp_hsCorrige))
            {
                m_Hs_Cor_Baie[aIdOri] = 45.0;
            }
            else if ((67.5 > tmp_hsCorrige) && (52.5 <= tmp_hsCorrige))
            {
                m_Hs_Cor_Baie[aIdOri] = 60.0;
            }
            else if (67.5 <= tmp_hsCorrige)
            {
                this.m_Hs_Cor_Baie[aIdOri] = 75.0;
            }
        }

        /// <summary>
        /// Captation des données issue du tableau de données solaires dans les variables aproriées
        /// </summary>
        private void Fill_data_Ori()
        {
            // Copies each orientation's block back from the buffer, then derives its corrected
            // window height from the current climate.
            for (int i = 0; i < this.m_nb_ori; i++)
            {
                this.m_Ray_Direc_Paroi[i] = this.m_Data_Proc_Solaire[7 * i + 2];
                this.m_Ray_Diffus_Paroi[i] = this.m_Data_Proc_Solaire[7 * i + 3];
                this.m_Ray_Refl_Paroi[i] = this.m_Data_Proc_Solaire[7 * i + 4];
                this.m_Theta[i] = this.m_Data_Proc_Solaire[7 * i + 5];
                this.m_Eclairement_Direct[i] = this.m_Data_Proc_Solaire[7 * i + 6];
                this.m_Eclairement_Diffus[i] = this.m_Data_Proc_Solaire[7 * i + 7];
                this.m_Eclairement_Refl[i] = this.m_Data_Proc_Solaire[7 * i + 8];
                Calcul_Hs_Corrige_Baie(i);
            }
        }

        /// <summary>
        /// Sous-Traitement du processeur solaire de l'environnement extérieur
        /// </summary>
        private void Traitement_Environnement_Proche()
        {
            double tmp_hs = this.mClimat.Hs.Valeur;
            // Direct illuminance is Idn times a sixth-degree polynomial in the solar height in
            // degrees; at hs=0 the factor is 2.38954889.
            this.m_Edir = this.mClimat.Idn * (-1.0375321e-08 * System.Math.Pow(tmp_hs, 6) + 2.90312257e-06 * System.Math.Pow(tmp_hs, 5) - 0.000331804423 * System.Math.Pow(tmp_hs, 4) + 0.0199283162 * System.Math.Pow(tmp_hs, 3) - 0.672171072 * System.Math.Pow(tmp_hs, 2) + 12.4650445 * tmp_hs + 2.38954889);//calcul à partir des ratio de luminance pour différentes hauteurs solaires
            // The diffuse factor depends on the direct band: Idn below 1 gives 124·Idi, above 120
            // gives 128·Idi, and otherwise, for example Idn=50, it gives 116·Idi.
            if (this.mClimat.Idn < 1)
            {
                this.m_Edif = 124.0 * this.mClimat.Idi;
            }
            else if (this.mClimat.Idn > 120)
            {
                this.m_Edif = 128.0 * this.mClimat.Idi;
            }
            else
            {
                this.m_Edif = 116.0 * this.mClimat.Idi;
            }
        }
        #endregion

        ///<summary>Méthode de déclenchement intermédiaire entre le RE2020.Manager.Manage_Methodes_processing_Traitement_exterieur et les méthodes locales de traitement</summary>
        public void Rayonnement_Solaire_init_pas_en_cours()
        {
            // Each consumer reads the arrays filled by Fill_data_Ori, so this method yields
            // current values only after Processeur_solaire and Fill_data_Ori have run for the
            // step.
            Calcul_Isr_Etp_BAIE();
            Calcul_Isr_Lineaire();
            Calcul_Isr_CapteurPV();
            Calcul_Isr_Boucle_Solaire();
            Calcul_Isr_Etp_Paroi_Espace_Tampon();
            Calcul_Rayonnements_Paroi_Opaque();
        }

        private void Calcul_Rayonnements_Paroi_Opaque()
        {
            // Each registered opaque wall maps to an orientation index that must lie within the
            // arrays sized by Init.
            foreach (RE2020.Extensions.IMoteur_Paroi_Opaque tmp_paroi in this.IdOriParoiOpaques.Keys)
            {
                int tmp_Azim_id = this.IdOriParoiOpaques[tmp_paroi];
                tmp_paroi.Drp = this.Get_R_Direct_Paroi(tmp_Azim_id);
                tmp_paroi.Dfp = this.Get_R_Diffus_Paroi(tmp_Azim_id);
                tmp_paroi.Rrp = this.Get_R_Reflechi_Paroi(tmp_Azim_id);
                // Same sky term as Get_R_Foid_voute_celeste, weighted by max(0, cos β): a
                // horizontal roof gets all of it, a vertical wall about 0, and a downward face 0.
                tmp_paroi.Qer = 5.5 * this.mClimat.dTeciel * System.Math.Max(0.0, System.Math.Cos(tmp_paroi.Data.Beta * m_Pi_sur_180));
            }
        }

        private void Calcul_Isr_Etp_Paroi_Espace_Tampon()
        {
            double tmp_FfDir = 1.0, tmp_FfDiff = 1.0;
            this.m_Isr_Paroi_Espace_Tampon = 0.0;
            this.m_Etp_Paroi_Espace_Tampon = 0.0;
            foreach (COMETH.Moteur.Bat.Espace_Tampon.COMETH_Paroi_Ext_Espace_Tampon lParoi_Ext_Espace_Tampon in this.m_Paroi_Ext_Espace_Tampon_Collection)
            {
                // Factors restart at 1 for each wall, so a wall without masks is unshaded.
                tmp_FfDir = 1.0;
                tmp_FfDiff = 1.0;
                if (lParoi_Ext_Espace_Tampon.Id_Mas.Length != 0)
                {
                    // Reached only when the wall names masks but the mask collection was set to
                    // null through the property.
                    if (this.m_Masque_Collection == null)
                    {
                        throw new COMETH.Exceptions.SimulationException("Pas de collection de masque pour la baie");
                    }
                    for (int i = 0; i < lParoi_Ext_Espace_Tampon.Id_Mas.Length; i++)
                    {
                        RE2020.Extensions.PlugOut.IMoteur_Masque tmp_bal_Masque = this.m_Masque_Collection[this.m_Masque_Collection.Get_indice(lParoi_Ext_Espace_Tampon.Id_Mas[i])];
                        // Each mask must compute its coefficients for this wall before FfDir and
                        // FfDiff are read, since those properties hold the last computed result.
                        tmp_bal_Masque.calcul_coefficient_affaiblissement_solaire(lParoi_Ext_Espace_Tampon);
                        // Masks combine by multiplication: two masks with FfDir 0.8 and 0.5 leave
                        // 0.4 of the direct part.
                        tmp_FfDir *= tmp_bal_Masque.FfDir;
                        tmp_FfDiff *= tmp_bal_Masque.FfDiff;
                    }
                }
                // The combined factors are set on the wall before Calcul_Isr and Calcul_Etp, which
                // follow them.
                lParoi_Ext_Espace_Tampon.FfDir = tmp_FfDir;
                lParoi_Ext_Espace_Tampon.FfDiff = tmp_FfDiff;
                lParoi_Ext_Espace_Tampon.Calcul_Isr();
                lParoi_Ext_Espace_Tampon.Calcul_Etp();
                this.m_Isr_Paroi_Espace_Tampon += lParoi_Ext_Espace_Tampon.Isr;
                this.m_Etp_Paroi_Espace_Tampon += lParoi_Ext_Espace_Tampon.Etp;
            }
        }


        /// <summary>
        /// Méthode de traitement solaire des baies
        /// </summary>
        private void Calcul_Isr_Etp_BAIE()
        {
            double tmp_m_FfDir = 1.0, tmp_m_FfDiff = 1.0;
            this.m_Isr_Baie = 0.0;
            foreach (COMETH.Moteur.Bat.Baie.COMETH_Baie baie in m_Baie_Collection)
            {
                tmp_m_FfDir = 1.0;
                tmp_m_FfDiff = 1.0;
                // Mask ids are resolved through Get_indice against the mask collection, so every
                // id a window names must be registered there.
                for (int i = 0; i < baie.Id_Mas.Length; i++)
                {
                    RE2020.Extensions.PlugOut.IMoteur_Masque tmp_bal_Masque = this.m_Masque_Collection[this.m_Masque_Collection.Get_indice(baie.Id_Mas[i])];
                    tmp_bal_Masque.calcul_coefficient_affaiblissement_solaire(baie);
                    tmp_m_FfDir *= tmp_bal_Masque.FfDir;
                    tmp_m_FfDiff *= tmp_bal_Masque.FfDiff;
                }
                // Factors are set before Calcul_ISR, Calcul_Etp and the protection-position
                // calculation, which run in that order for each window.
                baie.m_FfDir = tmp_m_FfDir;
                baie.m_FfDiff = tmp_m_FfDiff;
                baie.Calcul_ISR();
                baie.Calcul_Etp();
                baie.Calcul_Sw_Tl_Position_Protection_Pourcentage();
                this.m_Isr_Baie += baie.m_Isr;
                this.m_Etp_Baie += baie.m_Etp;
            }
        }

        private void Calcul_Isr_Lineaire()
        {
            double tmp_m_FfDir = 1.0;
            this.m_Isr_Lineaire = 0.0;
            foreach (COMETH.Moteur.Bat.Lineaire.COMETH_Lineaire tmp_lineaire in this.m_Lineaire_Collection)
            {
                tmp_m_FfDir = 1.0;
                // Linear elements take only a direct factor; no diffuse factor is combined for
                // them.
                for (int i = 0; i < tmp_lineaire.Id_Mas.Length; i++)
                {
                    RE2020.Extensions.PlugOut.IMoteur_Masque tmp_bal_Masque = this.m_Masque_Collection[this.m_Masque_Collection.Get_indice(tmp_lineaire.Id_Mas[i])];
                    tmp_bal_Masque.calcul_coefficient_affaiblissement_solaire(tmp_lineaire);
                    tmp_m_FfDir *= tmp_bal_Masque.FfDir;
                }
                tmp_lineaire.FfDir = tmp_m_FfDir;
                tmp_lineaire.Calcul_ISR();
                this.m_Isr_Lineaire += tmp_lineaire.Isr;
            }
        }


        private void Calcul_Isr_CapteurPV()
        {
            double tmp_m_FfDir = 1.0;
            this.m_G_Capteur = 0.0;
            foreach (COMETH.Moteur.Pv.Photovoltaique.COMETH_Capteur_PV lCapteur_PV in this.m_CapteurPV_Collection)
            {
                tmp_m_FfDir = 1.0;
                for (int i = 0; i < lCapteur_PV.Data.Id_Mas.Length; i++)
                {
                    RE2020.Extensions.PlugOut.IMoteur_Masque tmp_bal_Masque = this.m_Masque_Collection[this.m_Masque_Collection.Get_indice(lCapteur_PV.Data.Id_Mas[i])];
                    tmp_bal_Masque.calcul_coefficient_affaiblissement_solaire(lCapteur_PV);
                    tmp_m_FfDir *= tmp_bal_Masque.FfDir;
                    // For a distant azimuthal mask, the relative azimuth and height it computed
                    // are also passed to the sensor; with several such masks, the last one in
                    // Id_Mas wins.
                    if (tmp_bal_Masque is COMETH.Moteur.Eex.Masque.COMETH_Masque_Lointain_Azimutal )
                    {
                        lCapteur_PV.Az_rel = (tmp_bal_Masque as COMETH.Moteur.Eex.Masque.COMETH_Masque_Lointain_Azimutal).Az_rel;
                        lCapteur_PV.Hs = (tmp_bal_Masque as COMETH.Moteur.Eex.Masque.COMETH_Masque_Lointain_Azimutal).Hs;
                    }
                }
                lCapteur_PV.FfDir = tmp_m_FfDir;
                // RayonnementIncident runs after FfDir is set, and its resulting G is added to the
                // PV total.
                lCapteur_PV.RayonnementIncident();
                this.m_G_Capteur += lCapteur_PV.G;
            }
        }


        private void Calcul_Isr_Boucle_Solaire()
        {
            double tmp_m_FfDir = 1.0,tmp_m_FfDiff=1.0;
            this.m_G_Boucle_Solaire = 0.0;
            foreach (RE2020.Extensions.Boucle_Solaire.IMoteur_Boucle_Solaire boucle_sol in this.m_Boucle_Solaire_Collection)
            {
                tmp_m_FfDir = 1.0;
                tmp_m_FfDiff = 1.0;
                for (int i = 0; i < boucle_sol.Id_Mas.Length; i++)
                {
                    RE2020.Extensions.PlugOut.IMoteur_Masque tmp_vegetation_Masque = this.m_Masque_Collection[this.m_Masque_Collection.Get_indice(boucle_sol.Id_Mas[i])];
                    tmp_vegetation_Masque.calcul_coefficient_affaiblissement_solaire(boucle_sol);
                    tmp_m_FfDir *= tmp_vegetation_Masque.FfDir;
                    tmp_m_FfDiff *= tmp_vegetation_Masque.FfDiff;
                }
                // Diffuse and direct parts are scaled by the combined mask factors while the
                // reflected part is added unmasked, all taken at the loop's own orientation index
                // Id_Ori.
                boucle_sol.Isr_star = this.Get_R_Diffus_Paroi(boucle_sol.Id_Ori) * tmp_m_FfDiff + this.Get_R_Direct_Paroi(boucle_sol.Id_Ori) * tmp_m_FfDir + this.Get_R_Reflechi_Paroi(boucle_sol.Id_Ori);
                this.m_G_Boucle_Solaire += boucle_sol.Isr_star;
            }
        }
        /// <summary>
        /// Shared signature of the full diffuse and reflected computation and of its copy, letting
        /// Processeur_solaire pick one per orientation once and call it uniformly.
        /// </summary>
        private delegate void D_Calcul_Ori_Diffus_Reflechis(int id_ori, int id_ori_copy);
    }
}
