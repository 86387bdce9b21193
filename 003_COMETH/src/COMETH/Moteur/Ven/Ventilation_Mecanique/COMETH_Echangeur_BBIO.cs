using System;
using System.Collections.Generic;
using COMETH;
using RE2020.Extensions;


namespace COMETH.Moteur.Ven.Ventilation_Mecanique
{
    internal sealed class COMETH_Echangeur_BBIO : COMETH_Ventilation_Mecanique
    {
        private double m_H_vent;
        // Echangeur_BBIO recoit les attributs de l'échangeur du système
        //attribut pour l'échangeur
        private COMETH_Echangeur_Simple m_Echangeur;
        //Collection des ventilateurs repris du shéma aéraulique
        private List<IMoteur_Ventil_Specifique_Repris> m_Ventil_Specifique_Repris_Collection;
        //Collection des ventilateurs soufflage du shéma aéraulique
        private List<IMoteur_Ventil_Specifique_Souffle> m_Ventil_Specifique_Soufflage_Collection;

        // le constructeur

        public COMETH_Echangeur_BBIO(ICOMETH_Echangeur_BBIO anEchangeur_BBIO, COMETH.Data.Sortie.Ven.Data_Ventilations_Mecaniques.COMETH_Data_Sortie_Ventilation_Mecanique aData_Sortie_Ventilation_Mecanique)
            : base(aData_Sortie_Ventilation_Mecanique)
        {
            // La clé de ses attributs est l'id de l'échangeur dans le schéma aéraulique
            m_Echangeur = new COMETH_Echangeur_Simple();
            m_Echangeur.Set_System(this);// Pour l'échangeur_simple, le system est lui-même
            //Les ventilateurs

            m_Ventil_Specifique_Repris_Collection = new List<IMoteur_Ventil_Specifique_Repris>();
            m_Ventil_Specifique_Soufflage_Collection = new List<IMoteur_Ventil_Specifique_Souffle>();

            Copy(anEchangeur_BBIO);
        }


        //Pour test: passage à la routine BBIO
        public override double T_air_int_moy
        {
            get { return m_Ventil_Specifique_Repris_Collection[0].Temp_Int; }
        }
        public override double T_melange
        {
            get { return 0; }
        }
        public override int Aut_Ch
        {
            get { return m_Ventil_Specifique_Repris_Collection[0].Aut_Ch_Int; }
        }
        public override int Aut_Fr
        {
            get { return m_Ventil_Specifique_Repris_Collection[0].Aut_Fr_Int; }
        }
        public override int Aut_Fr_pro
        {
            get { throw new NotImplementedException(); }
        }
        public override double Theta_op_act
        {
            get { throw new NotImplementedException(); }
        }
        public override double Theta_op_desact
        {
            get { throw new NotImplementedException(); }
        }

        public override double Q_Chaud
        {
            get { return 0; }
        }
        public override double Q_Froid
        {
            get { return 0; }
        }
        public override double T_Extrait
        {
            get { return m_Echangeur.T_Air_Extrait; }
        }

        public override double H_vent
        {
            get { return m_H_vent; }
            set
            {
            }
        }


        
        public override List<IMoteur_Ventil_Specifique_Repris> Ventil_Specifique_Repris_Collection
        {
            get { return m_Ventil_Specifique_Repris_Collection; }
            set { m_Ventil_Specifique_Repris_Collection = value; }
        }
        public override List<IMoteur_Ventil_Specifique_Souffle> Ventil_Specifique_Soufflage_Collection
        {
            get { return m_Ventil_Specifique_Soufflage_Collection; }
            set { m_Ventil_Specifique_Soufflage_Collection = value; }
        }

        public override ICOMETH_Data_Ventilation_Mecanique Data { get; set; }

        public override int Id_Et
        {
            get
            {
                return 0;
            }
            set
            {

            }
        }

        public override double B2nd
        {
            get
            {
                return 0;
            }
            set
            {

            }
        }

        public void Copy(ICOMETH_Echangeur_BBIO anEchangeur_BBIO)
        {

            ba = anEchangeur_BBIO.Index;
            m_Echangeur.Epsilon = anEchangeur_BBIO.Epsilon;
        }
        //les methodes
        private double Calcul_Tsouf()
        {
            return m_Echangeur.T_air_out();
        }
        private double Calcul_Wsouf()
        {
            double m_Wsouf = Climat.Wesite.Valeur;
            return m_Wsouf;
        }
        private double Calcul_Rhosouf()
        {
            double m_Rho_Air_Out = 350.4 / (273 + m_Echangeur.T_air_out());
            return m_Rho_Air_Out;
        }

        // Implementation de la méthode abstraite publique de COMETH_Ventilation_Mecanique

        //initialisation
        public override void Init()
        {   }
        //calcul principal
        public override void Run()
        {
            //Retrouver les débits impulsés par les ventialteurs à partir des données reconstruites à partir du schéma Aéraulique:

            // Calcul des débits volumiques et massiques
            foreach (IMoteur_Ventil_Specifique_Repris v in m_Ventil_Specifique_Repris_Collection)
            {
                // débit volumique
                v.Calcul_Debits_Volumiques();
                // débit massique
                v.Calcul_Massique_Specifique();
            }

            // Calcul des débits volumiques et massiques
            foreach (IMoteur_Ventil_Specifique_Souffle v in m_Ventil_Specifique_Soufflage_Collection)
            {
                // débit volumique
                v.Calcul_Debits_Volumiques();
                // débit massique
                v.Calcul_Massique_Specifique();
            }


            m_Echangeur.Run_System();
            //Actualise les ventilateurs soufflages
            m_Ventil_Specifique_Soufflage_Collection[0].Temp_Souff = Calcul_Tsouf();
            m_Ventil_Specifique_Soufflage_Collection[0].W_Souff = Calcul_Wsouf();
            m_Ventil_Specifique_Soufflage_Collection[0].Rho_Souff = Calcul_Rhosouf();

            m_Ventil_Specifique_Soufflage_Collection[0].Calcul_Massique_Specifique();

            // Calcul de l'énergie restituée par l'échangeur
            m_H_vent = Math.Abs(m_Ventil_Specifique_Soufflage_Collection[0].Qv_souf_cond) * 1006 * (1 - m_Echangeur.Epsilon);
        }
        // (1) Définit les variables C-E relatives au calculs des auxiliaires de ventilation 
        // (2) Définit les variables C-E relatives au calcul des consommations d'auxiliaires de ventilation RT2012
        public override void Run_PartieII_Init()
        {
        }
        // (1) Calcule les paramètres rapports_debits_repris et
        // rapports_debits_soufflage dans la collection des systèmes de ventilations.
        // Index calcul correspondant : ........2201
        //  n° de sous-partie................ :partie II : section V sous-partie 1
        public override void Run_PartieII_Run()
        {
        }

        //consommation du système 
        public override Dictionary<RT_Poste_Conso_Ventil, double> Get_Conso()
        {
            throw new NotImplementedException();
        }

        // Implementations système ventillation

        public override double T_air_in_Prev_Comp()
        {
            return 0;
        }
        public override double T_air_out()
        {
            return m_Ventil_Specifique_Repris_Collection[0].Temp_Int;
        }
        public override double W_air_out()
        {
            return m_Ventil_Specifique_Repris_Collection[0].W_Int;
        }

        public override void Run_System()
        {
            m_Echangeur.T_AN = Climat.Theta_ext.Valeur;
        }

        public override Dictionary<RT_Poste_Conso_Ventil, double> Calcul_Conso_System()
        {
            return base.Calcul_Conso_System();
        }


        // Transmet le gain/perte de chaleur par l'air à recycler au min 
        // Le gain/perte ne peut pas être lié à local donc C'est la parti identique et couflage
        public override void Transmet_I_rafnoc_Aux_Ventil_Spec()
        {
            throw new NotImplementedException();
        }



        //Get/Set
        public override int[] Ivent
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        public override double Qm_Air_Extrait
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public override double Q_Chaud_Antigel
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public override double Q_Chaud_Humidificateur
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public override double Q_Chaud_Prechaud
        {
            get
            {
                throw new NotImplementedException();
            }
        }
        public override double Cef_ven_souf_recalc_annuel { get; set; }
        public override double Q_recup_echangeur_ventil_recalc_annuel { get; set; }
    }
}
