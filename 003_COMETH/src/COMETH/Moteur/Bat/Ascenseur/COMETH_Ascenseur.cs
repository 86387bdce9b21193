using COMETH.Data.Sortie.Bat.Data_Ascenseur;
using COMETH.Data.Sortie.Bat.Data_Zone;
using COMETH.Exceptions;
using RE2020.Extensions;
using RE2020.Extensions.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace COMETH.Moteur.Bat.Ascenseur
{
    /// <summary>
    /// Computes the annual and hourly energy of one lift cabin. Annual quantities are built once,
    /// at step 0 of Run, and each step spreads them by hourly factors onto the lift and the zones
    /// it serves.
    /// </summary>
    internal class COMETH_Ascenseur : COMETH_Objet
    {
        /// <summary>
        /// Indice des flux montant X/Qr
        /// </summary>
        private double[] m_U;

        /// <summary>
        /// Demande énergétique mobile
        /// </summary>
        private double[] m_Fmob;

        /// <summary>
        /// Demande énergétique immobile
        /// </summary>
        private double[] m_Fimob;

        // Constantes   

        /// <summary>
        /// conversion des joule en wh
        /// </summary>
        private const double m_JtoWh = 0.0002777777777777778;

        /// <summary>
        /// Accélération de la pesanteur m/s-2
        /// </summary>
        private double m_g = 9.81d;

        /// <summary>
        /// Energie absorbée par le motoporte J Ă par mouvement de porte
        /// </summary>
        private double m_Eporte = 1188d;

        /// <summary>
        /// Charge additionnelle pour tenir compte du câble, 20%
        /// </summary>
        private double m_deco = 1.2d;

        /// <summary>
        /// Temporisation pendant la fermeture des portes de la cabine s
        /// </summary>
        private double m_Tempec = 120d;

        /// <summary>
        /// Masse forfaitaire des occupants kg
        /// </summary>
        private double m_Mpass = 75;

        /// <summary>
        /// Puissance pour l’alimentation électrique du système de commande de porte de la cabine W
        /// </summary>
        private double m_Pveilleporte = 13;

        /// <summary>
        /// Facteur de conversion de Watt seconde en Watt heure (W.s → W.h)
        /// </summary>
        private double m_ConcKwh = 2.77777778E-7;

        /// <summary>
        /// Valeur du coefficient de frottement
        /// </summary>
        private double m_Cf = 0.45d;

        /// <summary>
        /// Coefficient de coincidence
        /// </summary>
        private double m_Corr_Ch = 1.1d;

        /// <summary>
        /// Facteur de correction multipliant les énergies de montée et descente en cabine
        /// </summary>
        private double m_Corr_EmobCab = 0.9d;

        /// <summary>
        /// somme nb occupantmax * bv pour chaque zone
        /// </summary>
        private double m_BVNB = 0d;

        // Variables 
        /// <summary>
        /// coefficient de conversion adaptant la décélération au mode de freinage
        /// </summary>
        private double m_alpha;//-

        /// <summary>
        /// Inteface data ascenseur
        /// </summary>
        internal ICOMETH_Ascenseur Data { get; private set; }

        /// <summary>
        /// stock des valeurs de sorties
        /// </summary>
        private COMETH.Data.Sortie.Bat.Data_Ascenseur.COMETH_Data_Sortie_Ascenseur m_Data_Sortie_Ascenseur;

        /// <summary>
        /// Facteur de correction pour tenir compte de l’influence des organes mécaniques auxiliaires
        /// </summary>
        private double m_Cp;

        /// <summary>
        /// Puissance cabine en marche warmup W
        /// </summary>
        private double m_Pti;

        /// <summary>
        /// Premier décrement de puissance de marche warmup W
        /// </summary>
        private double m_dP1;

        /// <summary>
        /// Temps de marche warmup avant le premier decrement de puissance s
        /// </summary>
        private double m_T1;

        /// <summary>
        /// second décrement de puissance de marche warmup W
        /// </summary>
        private double m_dP2;

        /// <summary>
        /// Temps de marche warmup avant le second decrement de puissance s
        /// </summary>
        private double m_T2;

        /// <summary>
        /// Energie de mise en conformité de la cabine électrique de détection des surcharges
        /// </summary>
        private double m_Pec;

        /// <summary>
        /// Nombre de démarages annuels du moteur de traction
        /// </summary>
        private double m_Ndem;

        /// <summary>
        /// Accélération maximale admissible m-2
        /// </summary>    
        private double m_a;

        /// <summary>
        /// Facteur de coincidence de la masse des personnes au centre de gravité de la cabine
        /// </summary>
        private double m_Ch;

        /// <summary>
        /// rendement global du système de motorisation
        /// </summary>
        private double m_rg;

        /// <summary>
        /// masse du système tractée
        /// </summary>
        private double m_P;

        /// <summary>
        /// Masse du système tractant
        /// </summary>
        private double m_G;

        /// <summary>
        /// Masse des pieces tournantes en mouvement kg
        /// </summary>
        private double m_Mi;

        /// <summary>
        /// Durée des trajet ascendant et descendant de la cabine s
        /// </summary>
        private double m_Tmob;

        /// <summary>
        /// Durée des trajet ascendant et descendant de la cabine h
        /// </summary>
        private double m_Tmobh;  
        
        /// <summary>
        /// Durée d'inactivité de l'ascenseur h
        /// </summary>
        private double m_Timmob;

        /// <summary>
        /// Durée d'inctivité de l'ascenseur pendant la journée s
        /// </summary>
        private double m_Timmob_j;

        /// <summary>
        /// Durée d'incativitéde l'ascenseur la nuit s
        /// </summary>
        private double m_Timmob_n;

        /// <summary>
        /// Pourcentage de la pleine charge m
        /// </summary>
        private double m_X;

        /// <summary>
        /// F = P + X*Q : pour la charge égale à X et direction quelconque N
        /// </summary>
        private double m_F;

        /// <summary>
        /// Energie opératoire de veille W.Jr
        /// </summary>
        private double m_Eti;

        /// <summary>
        /// Energie opératoire du trajet J
        /// </summary>
        private double m_Etm;

        /// <summary>
        /// Energie de mouvement sans fric Joule
        /// </summary>
        private double m_Emoy;

        /// <summary>
        /// stock des valeurs de sortie pour les zones
        /// </summary>
        internal List<COMETH_Data_Sortie_Zone> Data_Sortie_Zone { get; set; }




        public COMETH_Ascenseur(ICOMETH_Ascenseur aAscenseur, COMETH_Data_Sortie_Ascenseur aDataSortieAscenseur)
        {
            this.m_Data_Sortie_Ascenseur = aDataSortieAscenseur;
            // Copy must run before Init_Constantes, which reads Data and puts m_Index in its error
            // messages.
            Copy(aAscenseur);
            Init_Constantes();

            // Starts empty. Run writes only to zones added here later, and each one needs a
            // matching index in Data.ZonesConnect.
            this.Data_Sortie_Zone = new List<COMETH_Data_Sortie_Zone>();
        }
        /// <summary>
        /// Copie les valeurs d'entrées
        /// </summary>
        private void Copy(ICOMETH_Ascenseur aAscenseur)
        {           
           
            this.m_Index = aAscenseur.Index;            
            this.Data = aAscenseur;
            

        }
        
        /// <summary>
        /// Initilialisation des constantes
        /// </summary>
        private void Init_Constantes()
        {
            // Init_Cp and Init_Rg_alpha must come first, because m_G uses m_Cp and m_Mi uses
            // m_alpha.
            Init_Cp();
            Init_Rg_alpha();
            Init_a();
            // The cast makes the division happen in double, so it is not truncated. With 4 floors,
            // Ch = 5/8 * 1.1 = 0.6875. With integral operands, checked makes an overflow in Netage
            // + 1 or Netage * 2 throw instead of wrapping.
            m_Ch = checked((this.Data.Netage + 1) / (double)(this.Data.Netage * 2)) * m_Corr_Ch;
            m_P = m_deco * this.Data.Q;
            // Example with Q = 630 kg and Cp = 0.5: P = 756 and G = 756 + 315 = 1071. For
            // Tambour_Enroulement, Cp = -1.2 gives G = 1.2Q - 1.2Q = 0.
            m_G = m_P + m_Cp * this.Data.Q;
            // Mi is zero for Hydraulique and Tambour_Enroulement, where alpha = 0. With alpha = 6
            // and the figures above, Mi = 6 * 1827 = 10962.
            m_Mi = m_alpha * (m_P + m_G);
            
        }

        /// <summary>
        /// Calcul des variables propres aux modes de veille
        /// </summary>
        private void Calcul_Veille()
        {
            // Must run after Calcul_Pec, since the default standby power includes m_Pec.
            if (Data.ScVeille)
            {
                m_Pti = Data.Pti;
                m_dP1 = Data.dP1;
                m_dP2 = Data.dP2;
                m_T1 = Data.T1;
                m_T2 = Data.T2;
            }
            else
            {
                // Without a standby scenario there are no power decrements, and T1 = T2 = 86400 s,
                // one day.
                m_dP1 = 0;
                m_dP2 = 0;
                m_T1 = 86400;
                m_T2 = 86400;
                // Example with 4 floors and Pec = 140: 75 + 5 * (0 + 2) + 0 + 13 + 5 + 140 + 10 =
                // 253 W.
                m_Pti = Pman(E_Etat_Ascenseur.Service) + checked((this.Data.Netage + 1)) * (Pboutonpal(E_Etat_Ascenseur.Service) + Pindpal(E_Etat_Ascenseur.Service)) + Pfrein(E_Etat_Ascenseur.Service) + m_Pveilleporte + Pindcab(E_Etat_Ascenseur.Service) + m_Pec + Palarm(E_Etat_Ascenseur.Service);
            }
            // Pti - dP1 - dP2 is the power left after both decrements. Run applies it over the
            // whole idle time, so it may not go below zero.
            if(m_Pti - m_dP1 - m_dP2 < 0)
            {
                throw new SimulationException("données incompatibles la puissance de veille après le second décrement de puissance ne pas pas être négative");
            }
        }

        /// <summary>
        /// Initialisation de l'accération maximale de l'ascenseur
        /// </summary>
        private void Init_a()
        {
            if (Data.V > 0d && Data.V <= 1d)
            {
                m_a = 0.5d;
            }
            else if ((1d < Data.V && Data.V <= 2d))
            {
                m_a = 0.8d;
            }
            else if (2d < Data.V && Data.V <= 2.5d)
            {
                m_a = 1.2d;
            }

        }
        /// <summary>
        /// Initialisation du rendement du système de motorisation et de l'eventuelle décélération supplémentaire du contrepoids
        /// </summary>
        private void Init_Rg_alpha()
        {
            // Both switches cover the same four typologies; any other value throws with the lift
            // index.
            switch (this.Data.TechMac)
            {
                case E_Typologie_Ascenseur.Adherence:                   
                    m_rg = 0.6d;
                    this.m_alpha = 6d;
                    break;

                case E_Typologie_Ascenseur.Hydraulique:
                    m_rg = 0.8d;
                    this.m_alpha = 0d;
                    break;

                case E_Typologie_Ascenseur.Tambour_Enroulement:
                    m_rg = 0.29d;
                    this.m_alpha = 0d;
                    break;

                case E_Typologie_Ascenseur.Fixe_Enroulement:
                    m_rg = 0.6d;
                    this.m_alpha = 6d;
                    break;

                default:
                    throw new SimulationException("La typologie de l'ascenseur " + m_Index.ToString() + " n'est pas prise en charge");
            }
        }

        /// <summary>
        /// Initialisation du facteur de correction pour tenir compte de l’influence des organes mécaniques auxiliaires
        /// </summary>
        private void Init_Cp()
        {
            switch(this.Data.TechMac)
            {
                case E_Typologie_Ascenseur.Adherence:
                    m_Cp = this.Data.Cp;
                    break;
                case E_Typologie_Ascenseur.Hydraulique:
                    m_Cp = this.Data.Cp;
                    break;
                case E_Typologie_Ascenseur.Tambour_Enroulement:
                    m_Cp = -1.2;
                    break;
                case E_Typologie_Ascenseur.Fixe_Enroulement:
                    m_Cp = this.Data.Cp;
                    break;
                default:
                    throw new SimulationException("La typologie de l'ascenseur " + m_Index.ToString() + " n'est pas prise en charge");
            }
        }

        /// <summary>
        /// Calcul du spectre de charge en fonction de la direction et du pourcentage de la charge prevue
        /// </summary>
        /// <param name="direction"></param>
        /// <param name="X"></param>
        /// <returns></returns>
        private double Calcul_Spectre_Charge(E_Direction direction, double X)
        {
            // X is matched exactly, so only 0, 0.25, 0.5, 0.75 and 1 get a weight and any other
            // value yields 0. The weights 0.5 + 0.3 + 0.1 + 0.1 + 0 add up to 1, and both
            // directions use the same spectrum.
            double y = 0d;
            if (direction == E_Direction.Descente)
            {
                if (X == 0)                
                    y = 0.5;                
                else if (X == 0.25)
                    y = 0.3;
                else if (X == 0.5 || X == 0.75)
                    y = 0.1;
                else if (X == 1d)
                    y = 0;
                           
            }
            else
            {
                if (X == 0)
                    y = 0.5;
                else if (X == 0.25)
                    y = 0.3;
                else if (X == 0.5 || X == 0.75)
                    y = 0.1;
                else if (X == 1d)
                    y = 0;               
            }
            return y;

        }

        /// <summary>
        /// retourne la puissance de la pâûn électrique d'ouverture/fermeture de porte de cabine
        /// </summary>
        /// <param name="etat"></param>
        /// <returns></returns>
        private double Pman(E_Etat_Ascenseur etat)
        {
            if (etat == E_Etat_Ascenseur.Mobile)
                return 100; 
            else
                return 75;
        }
        /// <summary>
        /// Retourne la puissance de l’appareil de support des boutons de commande de palier
        /// </summary>
        /// <param name="etat"></param>
        /// <returns></returns>
        private double Pboutonpal(E_Etat_Ascenseur etat)
        {
            if (etat == E_Etat_Ascenseur.Mobile)
                return 1;
            else
                return 0;
        }
        /// <summary>
        /// Retourne la puissance de l’indicateur de position de palier et de direction de la cabine
        /// </summary>
        /// <param name="etat"></param>
        /// <returns></returns>
        private double Pindpal(E_Etat_Ascenseur etat)
        {
            if (etat == E_Etat_Ascenseur.Mobile)
                return 5;
            else
                return 2;
        }

        /// <summary>
        /// Retourne la puissance de l’appareil d’indication de direction cabine
        /// </summary>
        /// <param name="etat"></param>
        /// <returns></returns>
        private double Pindcab(E_Etat_Ascenseur etat)
        {
            if (etat == E_Etat_Ascenseur.Mobile)
                return 12;
            else 
                return 5;
        }
        /// <summary>
        /// Retourne la puissance de l’appareil électrique de libération de frein
        /// </summary>
        /// <param name="etat"></param>
        /// <returns></returns>
        private double Pfrein(E_Etat_Ascenseur etat)
        {
            if (etat == E_Etat_Ascenseur.Mobile)
                return 60;
            else
                return 0;
        }
        /// <summary>
        /// Retourne la puissance de l’appareil de micros-échelle du coffret de manœuvre au palier principal
        /// </summary>
        /// <param name="etat"></param>
        /// <returns></returns>
        private double Palarm(E_Etat_Ascenseur etat)
        {
            if (etat == E_Etat_Ascenseur.Mobile)
                return 10;
            else
                return 10;
        }

        /// <summary>
        /// Calcul du nombre de démarages annuels
        /// </summary>
        private void Calcul_Nombre_Demarrages_Annuels()
        {
            // m_BVNB is not reset here, so this must run only once; Run calls it at step 0 only.
            foreach (Zone_Connect zone in Data.ZonesConnect)
            {
                double nb_max_occupants = zone.NbMaxOccupant;
                double masse_utils_annuelle = zone.Masses_Utiles.Sum();
                double bv = zone.Bv;
                // Each zone adds Q * Bv * NbMaxOccupant divided by its annual useful mass sum. A
                // zone whose masses sum to zero makes the total infinite or NaN.
                m_BVNB = m_BVNB + Data.Q * bv * nb_max_occupants / masse_utils_annuelle;
            }
            // Q cancels out: Ndem = 375 * the sum of Bv * NbMaxOccupant / mass sum, since 75 / 0.2
            // = 375.
            this.m_Ndem = (m_BVNB * m_Mpass) / (Data.Q * 0.2d);

        }

        /// <summary>
        /// retourne le temps mobile annuel de l'ascenceur
        /// </summary>
        private void Calcul_Mobilite_Annuelle()
        {
            // Travel time per start is Ch * H / V plus V / a. With Ch = 0.6875, H = 12 m, V = 1
            // m/s and a = 0.5, that is 8.25 + 2 = 10.25 s.
            m_Tmob = (m_Ch * Data.H / Data.V + Data.V / m_a) * m_Ndem;
            m_Tmobh = m_Tmob / 1314000d;// 1314000 = 365*3600, heures de mobilité par jour
            // At exactly one year of moving time Tmobh is 24, and the divisor 24 / Tmobh - 1 in
            // Calcul_Puissance_Horaire would be zero.
            if (m_Tmob >= 3.1536e+7) // 3.1536e+7 = 365 * 24 * 3600 = temps maximum us
            {
                throw new SimulationException("la cabine d'ascenseur d'index " + this.Data.Index + " est mobile 24/24h 7/7j 365/365j");
            }

        }
        /// <summary>
        /// Calcul du temps d'inactivité total annuel
        /// </summary>
        private void Calcul_Immobilite_Annuelle()
        {
            // Idle seconds per year. This stays positive because Calcul_Mobilite_Annuelle throws
            // once moving time reaches a year.
            m_Timmob = 3.1536E+7 - m_Tmob; 
        }

        /// <summary>
        /// Calul du temps d'incativité en période diurne et noturne
        /// </summary>
        private void Calcul_Immobilite_Jour_Nuit()
        {
            
            // Reset on each call. Each zone then adds its night time, scaled by Q over its useful
            // mass sum.
            m_Timmob_n = 0;
            foreach (Zone_Connect zone in Data.ZonesConnect)
            {
                double t_n_zone = 0d;
                if (zone.IsResidentiel)
                {
                    t_n_zone = 10512000; 
                }
                else
                {
                    t_n_zone = 25531200;
                }
                t_n_zone = t_n_zone * Data.Q / zone.Masses_Utiles.Sum();
                m_Timmob_n = m_Timmob_n + t_n_zone;
            }
            // Day idle time is whatever idle time remains after night. It is clamped at 0 when the
            // weighted night time exceeds the total.
            m_Timmob_j = Math.Max(0, m_Timmob - m_Timmob_n);

        }
           
        
        /// <summary>
        /// Traction load for load fraction X, from 0 to 1 of the rated load Q.
        /// </summary>
        private double Calcul_F( double X)
        {
            return m_P + X * Data.Q;
        }
        /// <summary>
        /// Calcul de l'enrgie de mouvements sans fricition lors d'un trajet vers le bas
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Z"></param>
        /// <returns></returns>
        private double Calcul_Emoybas(double X, double Z) //22/08/2023 vérifié avec excel
        {
            double V2 = Data.V * Data.V;
            double F = Calcul_F(X);
            // Three phases: acceleration over V² / 2a, travel at speed over Z - V² / a, and
            // deceleration over V² / 2a. Each is clamped at zero, so a phase that returns energy
            // counts as none. If Z is shorter than V² / a, the middle term has a negative distance
            // and is clamped as well.
            return Math.Max(0, (m_G + F) * m_Cf * V2 / (2d * m_a) + (m_G - F) * m_g * V2 / (2d * m_a) + (m_G + F + m_Mi) * V2 / 2d)
                + Math.Max(0, (m_G + F) * m_Cf * (Z - V2 / m_a) + (m_G - F) * m_g * (Z - V2 / m_a))//T2
                + Math.Max(0, (m_G + F) * m_Cf * V2 / (2d * m_a) + (m_G - F) * m_g * V2 / (2d * m_a) - (m_G + F + m_Mi) * V2 / 2d);//T3          


        }

        /// <summary>
        /// Calcul de l'enrgie de mouvements sans fricition lors d'un trajet vers le haut
        /// </summary>
        /// <param name="X"></param>
        /// <param name="Z"></param>
        /// <returns></returns>
        private double Calcul_Emoyhaut(double X, double Z)
        {
            double V2 = Data.V * Data.V;
            double F = Calcul_F(X);

            // Same three phases as Calcul_Emoybas, except that going up the gravity term (G - F) *
            // g is subtracted instead of added.
            return Math.Max(0, (m_G + F) * m_Cf * V2 / (2d * m_a) - (m_G - F) * m_g * V2 / (2d * m_a) + (m_G + F + m_Mi) * V2 / 2d)//T1
                + Math.Max(0, (m_G + F) * m_Cf * (Z - V2 / m_a) - (m_G - F) * m_g * (Z - V2 / m_a))//T2
                + Math.Max(0, (m_G + F) * m_Cf * V2 / (2d * m_a) - (m_G - F) * m_g * V2 / (2d * m_a) - (m_G + F + m_Mi) * V2 / 2d);//T3
        }
        /// <summary>
        /// Calcul de l'energie de mouvements sans fricition
        /// </summary>
        /// <returns></returns>
        private double Calcul_Emoy()
        {
            double y = 0;          
            double[] X = new double[] { 0, 0.25, 0.5, 0.75, 1 };
            for (int i = 0; i < X.Length; i++)
            {
                // Each direction's weights sum to 1. So y holds one weighted up trip plus one
                // weighted down trip over the distance Ch * H, divided by the drive efficiency rg.
                y += (Calcul_Spectre_Charge(E_Direction.Montée, X[i]) * Calcul_Emoyhaut(X[i], m_Ch * this.Data.H) + Calcul_Spectre_Charge(E_Direction.Descente, X[i]) * Calcul_Emoybas(X[i], (m_Ch * this.Data.H))) / m_rg;
            }     
            return y;
        }

        /// <summary>
        /// Calcul de l'énergie de mise en conformité de la cabine électrique de détection des surcharges
        /// </summary>
        /// <param name="Q"></param>
        private void Calcul_Pec(double Q)
        {
             // Q above 1275, and also a negative Q, gives 280.
             if(0 <= Q && Q<= 630)
            {
                m_Pec = 140;
            }
             else if(630 < Q && Q <= 1275)
            {
                m_Pec = 210;
            }
            else
            {
                m_Pec = 280;
            }
        }

        /// <summary>
        /// Calcul des données horaires
        /// </summary>
        private void Calcul_Puissance_Horaire()
        {
            // Needs m_Tmobh, so it runs after Calcul_Mobilite_Annuelle.
            int lNbStep = Cadenceur.Duree_Simul.Valeur;
            m_U = new double[lNbStep];
            m_Fmob = new double[lNbStep];
            m_Fimob = new double[lNbStep];
            for (int i = 0; i < lNbStep; i++)
            {
                foreach (Zone_Connect zone in Data.ZonesConnect)
                {                    
                    // U at each step sums each zone's mobility, weighted by Q over that zone's
                    // useful mass sum.
                    m_U[i] += zone.Mob_Zones[i] * Data.Q / zone.Masses_Utiles.Sum();                  
                }
               
            }
            double U_Sum = m_U.Sum();
            for (int i = 0; i < lNbStep; i++)
            {
                // Fmob is each step's share of the total mobility, so it adds up to 1 over the
                // run.
                m_Fmob[i] = m_U[i] / U_Sum;
                // With h = Tmobh hours per day, Fimob sums over N steps to (N / (365h) - 1) /
                // (24/h - 1). That is exactly 1 when N = 8760.
                m_Fimob[i] = (1 / (365 * m_Tmobh) - m_Fmob[i]) / (24 / m_Tmobh - 1);
            }
        }

        public void Run()
        {
            int lStep = Cadenceur.T_Simul.Valeur;
            // Annual quantities are computed once, at step 0, and the order matters. Pec comes
            // before Calcul_Veille, Ndem before mobility, and mobility before the idle times and
            // the hourly factors.
            if(lStep == 0)
            {
                Calcul_Pec(Data.Q);
                Calcul_Nombre_Demarrages_Annuels();
                Calcul_Mobilite_Annuelle();
                Calcul_Immobilite_Annuelle();
                Calcul_Immobilite_Jour_Nuit();
                Calcul_Veille();
                Calcul_Puissance_Horaire();
                m_Emoy = Calcul_Emoy();
                // Halving turns the up-plus-down Emoy into energy per start. Door energy is then
                // added per start, and cabin power per moving second.
                m_Etm = m_Emoy * m_Corr_EmobCab * m_Ndem / 2 + m_Eporte * m_Ndem + m_Pti * m_Tmob;
                // Every idle period gets the base power Pti - dP1 - dP2 throughout. dP1 is added
                // for the share T1 / period and dP2 for (T1 + T2) / period, each share capped at
                // 1. Day periods last Timmob_j / Ndem and night periods Timmob_n / 365. In the
                // default scenario dP1 = dP2 = 0, so Eti = Pti * (Timmob_j + Timmob_n).
                m_Eti = (m_dP1 * Math.Min(1d, m_T1 / (m_Timmob_j / m_Ndem)) + m_dP2 * Math.Min(1d, (m_T1 + m_T2) / (m_Timmob_j / m_Ndem)) + (m_Pti - m_dP1 - m_dP2)) * m_Timmob_j
                    + (m_dP1 * Math.Min(1d, m_T1 / (m_Timmob_n / 365)) + m_dP2 * Math.Min(1d, (m_T1 + m_T2) / (m_Timmob_n / 365)) + (m_Pti - m_dP1 - m_dP2)) * m_Timmob_n;
                // m_JtoWh is 1/3600, so these outputs are in Wh.
                m_Data_Sortie_Ascenseur.O_Emoy = m_JtoWh * m_Emoy;
                m_Data_Sortie_Ascenseur.O_Etm = m_JtoWh * m_Etm;
                m_Data_Sortie_Ascenseur.O_Eti = m_JtoWh * m_Eti;
                m_Data_Sortie_Ascenseur.O_Etot = m_Data_Sortie_Ascenseur.O_Etm + m_Data_Sortie_Ascenseur.O_Eti;
                m_Data_Sortie_Ascenseur.O_Ndem = m_Ndem;
                m_Data_Sortie_Ascenseur.O_Tmobh = m_Tmobh;
            }
            // Runs at every step, including step 0 after the annual results.
            m_Data_Sortie_Ascenseur.O_Pcab[lStep] = m_JtoWh * ((m_Fimob[lStep] * m_Eti) + (m_Fmob[lStep] * m_Etm));
            // b is the total useful mass. Each zone gets the step energy in proportion to its own
            // mass sum, so the shares add up to O_Pcab.
            double b = Data.ZonesConnect.Sum(n => n.Masses_Utiles.Sum());
            foreach (COMETH_Data_Sortie_Zone zone_sortie in Data_Sortie_Zone)
            {              
                // Single throws if no connected zone, or more than one, has this index.
                Zone_Connect zone = Data.ZonesConnect.Single(n => n.Index == zone_sortie.Index);
                // += lets several lifts add to the same zone output.
                zone_sortie.O_Wascenseurs[lStep] += m_Data_Sortie_Ascenseur.O_Pcab[lStep] * zone.Masses_Utiles.Sum() / b;
            }
        }
        }
    
}
