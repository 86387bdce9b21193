using COMETH.Data.Entree.Sto.Data_Echangeur_Ballon;
using System;

namespace COMETH.Moteur.Sto.Echangeur_Ballon
{
    /// <summary>
    /// Calcul échange thermique dans l'échangeur interne
    /// </summary>
    internal class COMETH_Echangeur_Interne : COMETH_Objet
    {
        #region Membres de la classe échangeur interne 

        //Booleen pour établir si l'appoint doit puiser dans les zones supérieures du ballon sans contrainte de placement de l'échangeur
        private bool m_Is_APPOINT_SEPARE = false;

        //Données d'entrée de l'échangeur interne
        //puissance transmise à l'ECS instantanée [W]
        //attention convention: positif puisage -> dégagement de chaud selon stockage mais "négativement à l'ECS"
        private double Pth_ECS;
        //produit Ua de l'échangeur interne [W/K]
        //Ua = coefficient d’échange du ballon (W/K) x (facteur surdimensionnement ballon) x hauteur échangeur/hauteur ballon
        private double UAech;
        //hauteur bas échange relativement à la hauteur du ballon (0 = bas, 1=haut)
        private double h_bas_ech_rel;
        //hauteur haut échange relativement à la hauteur du ballon (0 = bas, 1=haut)
        private double h_haut_ech_rel;
        //Nb de zones du ballon
        private int mNzone;

        //Variables calculées associées à l'échangeur
        //volume total du ballon d'eau 
        private double mVtot;
        //produit UA de l'échangeur dans chaque zone
        private double[] mUA_ech_zone;
        //volumes de chaque zone du stockage
        private double[] mV_zone;
        //nombre d’échangeurs de chaleur par zone (Number of Transfer Unit)
        private double[] mNUT_zone;
        //débit iteration;
        private double m_Q_iter;

        //constante volumique massique de l'eau
        private const double m_Rho_Cp_Eau = 1160.674;// en Wh / m3 / K

        #endregion


        /// <summary>
        /// Constructeur échangeur interne à partir des données d'entrée
        /// </summary>
        /// <param name="Data"></param>
        /// <param name="aNzone"></param>
        /// <param name="aVz"></param>
        /// <param name="aVtot"></param>
        public COMETH_Echangeur_Interne(COMETH_Data_Echangeur_Interne Data, bool aIs_APPOINT_SEPARE, int aNzone, double[] aVz, double aVtot, double Theta_cons)
        {
            //nom de l'objet
            Name = Data.Name;
            //Extraction des données d'entrée
            //Produit Ua de l'échangeur [W/K]
            UAech = Data.UAech;
            //hauteur bas échange relativement à la hauteur du ballon (0 = bas, 1=haut) hauteur échange relativement à la hauteur du ballon (0 = bas, 1=haut)
            h_bas_ech_rel = Data.h_bas_ech_rel;
            // PreTraitement_Echangeur_Interne divides by h_haut_ech_rel - h_bas_ech_rel, so the
            // two relative bounds must differ and the top must lie above the bottom.
            h_haut_ech_rel = Data.h_haut_ech_rel;
            //Nb de zones du ballon
            mNzone = aNzone;
            // Volume total du ballon
            mVtot = aVtot;
            //position du raccord limite au dessus de laquelle se raccordent les boucles primaires en zone
            z_retour_boucle = Data.z_retour_boucle;
            // Booléen indiquant si l'appoint a la possibilité de puiser de l'eau plus chaude que la température de mélange:
            m_Is_APPOINT_SEPARE = aIs_APPOINT_SEPARE;
            //volume de chaque zone du stockage
            mV_zone = new double[aNzone];
            // aVz must hold exactly aNzone volumes. CopyTo needs room for all of it, and the
            // pre-treatment reads it up to index aNzone - 1.
            aVz.CopyTo(mV_zone, 0);
            //produit UA de l'échangeur dans chaque zone
            mUA_ech_zone = new double[mNzone];
            //pré-traitement des caractéristiques de l'échangeur pour chaque zone
            PreTraitement_Echangeur_Interne(aNzone, aVz, aVtot);
            //nombre d’échangeurs de chaleur par zone(Number of Transfer Unit).Caractéristique fonction du débit. Sans unité
            mNUT_zone = new double[mNzone];
            //Volume de chaque zone à puiser par le système de préchauffage.
            mQpreleve = new double[mNzone];
            // Initialise à deux fois le volume total pour calcul au premier pas de temps
            m_Q_iter = m_Rho_Cp_Eau * aVtot * 2;
        }

        #region Propriétés

        public bool Is_Retour_Boucle_Separe { get; set; }
        //position du raccord limite au dessus de laquelle se raccordent les boucles primaires en zone
        public int z_retour_boucle { get; set; }
        //position du raccord où l'échangeur interne commence par le bas (position lue dans le tableau à partir du bas à 0).
        public int z_ech_bas { get; set; }
        /// <summary>
        /// Index of the zone holding the top of the exchanger, set in the pre-treatment together
        /// with z_ech_bas.
        /// </summary>
        public int z_ech_haut { get; set; }

        //Température ambiante
        public double Theta_amb { get; set; }

        //stockage de température en pied d'échangeur
        public double T_sortie_ballon_i { get; set; }
        //Volume d'eau théorique en l/h puisé chaque heure du ballon pour assurer au mieux le service demandé
        public double Vp_iter { get; set; }
        //Besoin restant (en W pour un pas de temps d'une heure)
        public double Qrest { get; set; }
        //Besoin non assuré correspond au soutirage lorsque le puisage ne permet pas de prise en compte partielle du puisage
        public double Q_nonassuree { get; set; }

        //Volume à prélever par le système de préchauffage
        public double[] mQpreleve { get; set; }

        // Arrêt du puisage:
        public bool ForceArretPuisage { get; set; } = false;

        #endregion

        #region méthodes

        /// <summary>
        /// Pré traitement pour définir les caractéristiques UA_ech de l'échangeur dans chaque zone
        /// </summary>
        private void PreTraitement_Echangeur_Interne(int aNzone, double[] aVz, double aVtot)
        {
            double h_bas_z = 0;
            double h_haut_z = 0;

            // Zones are stacked from the bottom, and each one takes a height share equal to its
            // volume share. The exchanger's UA is split by how far its span overlaps each zone.
            // Example: four zones of 0.25 with an exchanger from 0 to 0.5 and UAech 100 give zones
            // 0 and 1 a value of 200 * 0.25 = 50 each. Zone 2 only touches at 0.5, so it gets 0.
            // Zones with no overlap keep the array default of 0.
            for (int i = 0; i < aNzone; i++)
            {
                h_bas_z = h_haut_z;
                h_haut_z = aVz[i] / aVtot + h_bas_z;
                if ((h_bas_ech_rel < h_haut_z) && (h_haut_ech_rel >= h_bas_z))
                {
                    mUA_ech_zone[i] = UAech / (h_haut_ech_rel - h_bas_ech_rel) * Math.Min(Math.Min(aVz[i] / aVtot, h_haut_ech_rel - h_bas_ech_rel), Math.Min(h_haut_z - h_bas_ech_rel, h_haut_ech_rel - h_bas_z));
                }

                // Bottom bound inside [h_bas_z, h_haut_z). If no zone matches, z_ech_bas keeps its
                // previous value.
                if ((h_bas_ech_rel >= h_bas_z) && (h_bas_ech_rel < h_haut_z)) z_ech_bas = i;

                // Top bound inside (h_bas_z, h_haut_z], so a top that sits exactly on a zone
                // boundary belongs to the lower zone.
                if ((h_haut_ech_rel > h_bas_z) && (h_haut_ech_rel <= h_haut_z)) z_ech_haut = i;
            }
        }


        /// <summary>
        /// Q_nonassuree is only ever added to in Run_Generique, so it has to be reset here at every
        /// new hour.
        /// </summary>
        public void Init_OnNewHour()
        {
            Vp_iter = 0;
            Qrest = 0;
            for (int i = 0; i < mQpreleve.Length; i++)
                mQpreleve[i] = 0;
            Q_nonassuree = 0;
        }

        #region Méthode générique d'échange.

        /// <summary>
        /// Méthode de calcul d'échange interne et retour aux besoins restants.
        /// </summary>
        public double Run_Generique(double aTheta_depart, double aTheta_entrant, double[] aTheta_zone, double aQw_sto_unit, double aqv_aval)
        {
            // NUT = UA / (1160.674 * aqv_aval). A zone with UA 0 gets NUT 0, so 1/NUT is infinite
            // and its h_preleve below comes out 0 when aqv_aval is positive.
            int j;

            //Calcul des éléments propres à l'échangeur
            //Diminution du col d'eau: débit primaire reste constant. débit secondaire diminue mais sans descendre en dessous du débit secondaire mini.
            //débit secondaire mini - prise en compte de l'encrassement -  mis à 1.5 * volume de l'échangeur. 
            for (j = 0; j < mNzone; j++)
            {
                //NUT
                mNUT_zone[j] = mUA_ech_zone[j] / (m_Rho_Cp_Eau * aqv_aval); //homogène à W/K/(W/K/m3)=m3
            }

            // Calcul du besoin piloté par le débit de l'échangeur
            //Le besoin en débit appliqué à l'échangeur = min(remont de boucle secondaire, bluté, Besoin en débit associé au besoin en puissance)
            double Debit_Service = Math.Min(aQw_sto_unit, m_Q_iter);  // [l/pas de t]

            // Quantité d'eau réellement puisé par les différentes zones.
            double Qpreleve_tot = 0;

            //Volume de chaque zone à puiser par le système de préchauffage
            for (int i = 0; i < mQpreleve.Length; i++)
                mQpreleve[i] = 0;

            // h_preleve assuré par zone
            double[] h_preleve = new double[mNzone];
            // Quantité de chaleur par zone pour le preleve
            double[] E_zone = new double[mNzone];
            int i1;

            //Pré-traitement - calcul capacité évacuée et limite physique de ce que l'échangeur peut assurer.
            T_sortie_ballon_i = aTheta_entrant;
            ForceArretPuisage = false;

            // Water enters at aTheta_entrant and is heated zone by zone from index 0 upward. Each
            // rise uses the running outlet temperature, so the loop order matters.
            for (i1 = 0; i1 <= mNzone - 1; i1++)
            {
                // Energy above the inlet temperature in Wh. Example: 0.1 m3 at 55 with 15 at the
                // inlet gives 0.1 * 1160.674 * 40 = 4642.7 Wh. Zones colder than the inlet give 0.
                E_zone[i1] = mV_zone[i1] * m_Rho_Cp_Eau * Math.Max(0, aTheta_zone[i1] - aTheta_entrant);
                // The divisor is never below 1, so a zone never raises the outlet past its own
                // temperature. Example: NUT 0.5 gives 2.5, so the rise is 40 % of the gap. A zone
                // at 55 with the outlet at 15 adds 16.
                h_preleve[i1] = Math.Max(0, (aTheta_zone[i1] - T_sortie_ballon_i) / Math.Max((1 / mNUT_zone[i1] + 0.5), 1));
                T_sortie_ballon_i = T_sortie_ballon_i + h_preleve[i1];
            }






            // The h_preleve values add up to T_sortie_ballon_i - aTheta_entrant, so before the
            // E_zone caps the zone shares add up to Debit_Service.
            if (T_sortie_ballon_i >= aTheta_depart)
            {
                for (int i = 0; i <= mNzone - 1; i++)
                {
                    //Le puisage le plus faible est limité par la somme des Eau * cp * dT provenant des zones ----- (dT> mini)
                    mQpreleve[i] = Math.Min(E_zone[i], (h_preleve[i] / (T_sortie_ballon_i - aTheta_entrant)) * Debit_Service);
                    Qpreleve_tot = Qpreleve_tot + mQpreleve[i];
                }
            }
            // Puisage d'appoint pour le ballon d'eau si configuration d'appoint séparé.
            else if (m_Is_APPOINT_SEPARE && T_sortie_ballon_i > aTheta_entrant)
            {
                // Shares are taken against the required rise aTheta_depart - aTheta_entrant rather
                // than the achieved one, so they add up to less than Debit_Service. Example: a
                // rise of 20 against 40 required takes half. If neither branch runs, Qpreleve_tot
                // stays 0 and Qrest equals the full demand.
                for (int i = 0; i <= mNzone - 1; i++)
                {
                    //Cacul de la température sortie ballon
                    mQpreleve[i] = Math.Min(E_zone[i], (h_preleve[i] / (aTheta_depart - aTheta_entrant)) * Debit_Service);
                    Qpreleve_tot = Qpreleve_tot + mQpreleve[i];
                }
                // The shortfall is booked as not assured. Qpreleve_tot is then counted as the full
                // Debit_Service, so Qrest only keeps the demand above m_Q_iter.
                Q_nonassuree += Debit_Service - Qpreleve_tot;
                Qpreleve_tot = Debit_Service;
            }


            //Volume d'eau théorique en l/h puisé chaque heure du ballon pour assurer au mieux le service demandé.
            if ((T_sortie_ballon_i - aTheta_entrant) > 0)
                Vp_iter = Qpreleve_tot / (m_Rho_Cp_Eau * (T_sortie_ballon_i - aTheta_entrant));
            else
                Vp_iter = 0;

            // Qrest [W * h]
            Qrest = aQw_sto_unit - Qpreleve_tot;

            // Sortie du calcul des besoins restants.
            return Qrest;
        }
        #endregion

        #endregion
    }
}
