/*
 * Computes, hour by hour, the electric power drawn by the lighting and the ventilation of one
 * parking, and writes both into its output object at the current simulation step. The constructor
 * copies the input description and replaces schedules and powers with defaults where the input
 * asks for them. It also builds two 24-hour profiles (a lighting factor by parking type and a
 * vehicle movement ratio by usage), derives a geometry-based movement time, and picks once which
 * ventilation formula to use through a delegate. Run then reads the shared Cadenceur clock (day of
 * year, weekday, legal hour) and computes ventilation, opening state, detection state and lighting
 * in that order.
 */
using System;
using System.Linq;
using COMETH.Data.Sortie.Data_Parking;
using COMETH.Exceptions;
using RE2020.Extensions;

namespace COMETH.Moteur.Gen.Parking
{
    internal class COMETH_Parking : COMETH_Objet
    {
        /// <summary>
        /// Type de parking
        /// </summary>
        E_Type_Parking m_Type_Parking;

        /// <summary>
        /// Ventilation factor; with m_CCOlim it forms the divisor that turns CO production into a
        /// required airflow.
        /// </summary>
        double m_Effvent = 0.5;

        /// <summary>
        /// Concentration limite de monoxyde de carbone
        /// </summary>
        double m_CCOlim = 0.00005;

        /// <summary>
        /// Production de CO par véhicule (m3/h/veh)
        /// </summary>
        double m_ProdCOveh = 0.35;

        /// <summary>
        /// Tableau des jours d'ouverture des parkings
        /// </summary>
        int[] m_NbjO = new int[365];

        /// <summary>
        /// Weekday opening range as [start, end): an hour h is open when start &lt;= h &lt; end.
        /// </summary>
        int[] m_PlagOse;

        /// <summary>
        /// Weekend opening range in the same [start, end) form; also used on a weekday whose
        /// weekday range is null.
        /// </summary>
        int[] m_PlagOwe;

        /// <summary>
        /// Weekday detection hours as a flat list of [start, end) pairs, e.g. {8, 12, 18, 22}; null
        /// means no detection hours.
        /// </summary>
        int[] m_PlagDse;

        int[] m_PlagDwe;

        /// <summary>
        /// 1 when the parking is open at the current hour, else 0; recomputed by each Run.
        /// </summary>
        int m_Ouv = 0;

        /// <summary>
        /// 1 when the current hour lies in a detection range, else 0; recomputed by each Run.
        /// </summary>
        int m_Det = 0;

        /// <summary>
        /// Multiplier of the installed lighting power while the parking is closed.
        /// </summary>
        int m_Ex;

        E_Typologie_Parking m_Type_Usage;

        int m_Rutil = 1;

        double m_Dfix = 0.01;

        int m_Vmoy = 10000;

        int m_Net;

        double m_Npl;

        /// <summary>
        /// Length-to-width ratio used in Calcul_Constantes.
        /// </summary>
        int m_Rl = 2;

        double m_Dvent1;

        double m_Dvent2;

        double m_Pvent1;

        double m_Pvent2;

        double m_Pvent600;

        /// <summary>
        /// 1 selects the profile-modulated habitat ventilation and 0 the constant one; any other
        /// value gives zero ventilation.
        /// </summary>
        int m_Reg;

        double m_Spl = 12;

        double m_Pec_ins;

        double m_TauDet = 0.2;

        double m_Wecl_parking = 0;

        /// <summary>
        /// Running sum of m_Wecl_parking over every Run; never reset here.
        /// </summary>
        double m_Eec = 0;

        double m_Wvent_parking = 0;

        public COMETH_Data_Sortie_Parking m_Data_Sortie_Parking;

        internal ICOMETH_Parking Entree_Parking { get; set; }

        double[] m_Fh;

        double m_ProdCO;

        double m_Dreq;

        double m_Nveh;

        double[] m_Rmvtpl;

        double m_Dtraj;

        double m_Lmoytraj;

        double m_Dmvmvt;

        double m_Larg;

        double m_Long;

        double m_Peri;

        /// <summary>
        /// Chosen once in the constructor; each Run calls it to set m_Wvent_parking.
        /// </summary>
        Calcul_Consommation_Horaire_Ventilateur m_Calcul_Wvent_parking;

        public COMETH_Parking(ICOMETH_Parking aParking, COMETH_Data_Sortie_Parking aDataSortieParking)
        {
            // Copy must come first: the default-value step reads Entree_Parking, m_Npl and
            // m_Type_Parking, and Calcul_Constantes needs m_Npl and m_Net.
            Copy(aParking);
            Calcul_Plages_Utilisation_Parking();
            m_Data_Sortie_Parking = aDataSortieParking;
            m_Fh = new double[24];
            m_Rmvtpl = new double[24];
            Calcul_Fh(aParking.Type_Parking);
            Calcul_Rmvtpl(m_Type_Usage);
            Calcul_Constantes();
            // Collective parkings and parkings without ventilation get zero ventilation power;
            // individual ones are split by usage, and habitat ones further by m_Reg.
            if (m_Type_Parking == E_Type_Parking.COLLECTIF || !aParking.IsVent)
            {
                m_Calcul_Wvent_parking = Calcul_Pvent_Nul;
            }
            else if (m_Type_Parking == E_Type_Parking.INDIVIDUEL && (m_Type_Usage == E_Typologie_Parking.RESTAURATION || m_Type_Usage == E_Typologie_Parking.TERTIAIRE))
            {
                m_Calcul_Wvent_parking = Calcul_Pvent_Parking_Ferme_Hors_Habitat;
            }
            else if (m_Type_Parking == E_Type_Parking.INDIVIDUEL && m_Type_Usage == E_Typologie_Parking.HABITAT && m_Reg == 1)
            {
                m_Calcul_Wvent_parking = Calcul_Pvent_Parking_Ferme_Habitat_Regule;
            }
            else if (m_Type_Parking == E_Type_Parking.INDIVIDUEL && m_Type_Usage == E_Typologie_Parking.HABITAT && m_Reg == 0)
            {
                m_Calcul_Wvent_parking = Calcul_Pvent_Parking_Ferme_Habitat_Non_Regule;
            }
            else
            {
                m_Calcul_Wvent_parking = Calcul_Pvent_Nul;
            }
        }

        public void Copy(ICOMETH_Parking aParking)
        {
            Entree_Parking = aParking;
            Index = aParking.Index;
            m_Type_Parking = aParking.Type_Parking;
            m_Ex = aParking.Ex;
            m_Pec_ins = aParking.Pec_ins;
            m_PlagDse = aParking.PlagDse;
            m_PlagDwe = aParking.PlagDwe;
            m_Type_Usage = aParking.Type_Usage;
            m_Net = aParking.Net;
            m_Npl = aParking.Npl;
            m_Dvent1 = aParking.Dvent1;
            m_Dvent2 = aParking.Dvent2;
            m_Pvent1 = aParking.Pvent1;
            m_Pvent2 = aParking.Pvent2;
            m_Pvent600 = aParking.Pvent600;
            m_Reg = aParking.Reg;
        }

        private void Calcul_Plages_Utilisation_Parking()
        {
            if (Entree_Parking.Type_Usage == E_Typologie_Parking.HABITAT)
            {
                // Habitat: open every day, and the range {0, 25} makes every hour from 0 to 23
                // open.
                m_NbjO = Enumerable.Range(0, 365).Select((_) => 1).ToArray();
                m_PlagOse = new int[2] { 0, 25 };
                m_PlagOwe = new int[2] { 0, 25 };
            }
            else if (Entree_Parking.Type_Usage == E_Typologie_Parking.TERTIAIRE)
            {
                m_NbjO = Enumerable.Range(0, 365).Select((_) => 1).ToArray();
                int debutSem = 11 - 1;
                int finSem = 21 - 1;
                // Tertiary: open on weekday hours 10 to 19; the weekend range {0, 0} contains no
                // hour.
                m_PlagOse = new int[2] { debutSem, finSem };
                m_PlagOwe = new int[2] { 0, 0 };
            }
            else if (Entree_Parking.Type_Usage == E_Typologie_Parking.RESTAURATION)
            {
                m_NbjO = Enumerable.Range(0, 365).Select((_) => 1).ToArray();
                int debutSem = 9 - 1;
                int finSem = 24 - 1;
                // Restaurant: hours 8 to 22 on weekdays and weekends, though
                // Calcul_Ouverture_Parking keeps it closed on Sunday.
                m_PlagOse = new int[2] { debutSem, finSem };
                m_PlagOwe = new int[2] { debutSem, finSem };
            }
            else
            {
                throw new Exception(string.Format("Usage {0} n'est pas pris en charge !", Entree_Parking.Type_Usage));
            }
            // Default detection leaves both ranges null, so m_Det stays 0 every hour.
            if (Entree_Parking.IsParamEclHdDefaut)
            {
                m_PlagDse = null;
                m_PlagDwe = null;
            }
            if (Entree_Parking.IsParamEclPuisDefaut)
            {
                if (m_Type_Parking == E_Type_Parking.INDIVIDUEL)
                {
                    // Default installed lighting power per place, e.g. 20 places give 1500 here
                    // and 160 for a collective parking.
                    m_Pec_ins = m_Npl * 75;
                }
                else if (m_Type_Parking == E_Type_Parking.COLLECTIF)
                {
                    m_Pec_ins = m_Npl * 8;
                }
                else
                {
                    throw new SimulationException("Type parking non reconnu");
                }
            }
            if (m_Type_Parking == E_Type_Parking.INDIVIDUEL && Entree_Parking.IsVent)
            {
                if (Entree_Parking.IsParamVentilationDefaut)
                {
                    // Default airflows and powers scale with the number of places: 20 places give
                    // Dvent2 18000, Dvent1 9000, Pvent2 800 and Pvent1 100.
                    m_Dvent2 = 900 * m_Npl;
                    m_Dvent1 = 450 * m_Npl;
                    m_Pvent2 = 40 * m_Npl;
                    m_Pvent1 = 5 * m_Npl;
                }
                if (Entree_Parking.IsParamVentilationHabDefaut)
                {
                    m_Pvent600 = 40;
                }
            }
        }

        private void Calcul_Fh(E_Type_Parking typeParking)
        {
            // Individual parkings use factor 1 every hour; others use 1 for hours 0 to 6 and 23, 0
            // for hours 10 to 16, and the tabulated values for hours 7 to 9 and 17 to 22.
            if (typeParking == E_Type_Parking.INDIVIDUEL)
            {
                for (int i = 0; i < 24; i++)
                {
                    m_Fh[i] = 1;
                }
            }
            else
            {
                for (int i = 0; i < 24; i++)
                {
                    if (i < 7 || i == 23)
                    {
                        m_Fh[i] = 1;
                    }
                    else if (i >= 10 && i <= 16)
                    {
                        m_Fh[i] = 0;
                    }
                    else
                    {
                        switch (i)
                        {
                        case 7:
                            m_Fh[i] = 0.79;
                            break;
                        case 8:
                            m_Fh[i] = 0.48;
                            break;
                        case 9:
                            m_Fh[i] = 0.15;
                            break;
                        case 17:
                            m_Fh[i] = 0.03;
                            break;
                        case 18:
                            m_Fh[i] = 0.2;
                            break;
                        case 19:
                            m_Fh[i] = 0.36;
                            break;
                        case 20:
                            m_Fh[i] = 0.5;
                            break;
                        case 21:
                            m_Fh[i] = 0.65;
                            break;
                        case 22:
                            m_Fh[i] = 0.84;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// t : indice qui varie entre 0 et 23
        /// type_usage : Enum prenant les valeurs 0 pour TERTIAIRE, 
        ///                                       1 pour RESTAURATION 
        ///                                       2 pour HABITAT
        /// </summary>
        private void Calcul_Rmvtpl(E_Typologie_Parking type_usage)
        {
            if (type_usage == E_Typologie_Parking.TERTIAIRE)
            {
                for (int i = 0; i < 24; i++)
                {
                    if (0 <= i && i <= 7 || 18 <= i && i <= 23 || i == 12 || i == 15)
                    {
                        m_Rmvtpl[i] = 0;
                    }
                    else if (8 <= i && i <= 10 || i == 16 || i == 17)
                    {
                        m_Rmvtpl[i] = 0.3077;
                    }
                    else
                    {
                        // Reached for hours 11, 13 and 14 only.
                        m_Rmvtpl[i] = 0.1538;
                    }
                }
            }
            else if (type_usage == E_Typologie_Parking.RESTAURATION)
            {
                for (int i = 0; i < 24; i++)
                {
                    if (0 <= i && i <= 6 || i == 22 || i == 23)
                    {
                        m_Rmvtpl[i] = 0;
                    }
                    else if (8 <= i && i <= 19)
                    {
                        m_Rmvtpl[i] = 0.5556;
                    }
                    else
                    {
                        // Reached for hours 7, 20 and 21 only.
                        m_Rmvtpl[i] = 0.2778;
                    }
                }
            }
            else if (type_usage == E_Typologie_Parking.HABITAT)
            {
                for (int i = 0; i < 24; i++)
                {
                    if (0 <= i && i <= 6 || i == 22 || i == 23)
                    {
                        m_Rmvtpl[i] = 0;
                    }
                    else if (7 <= i && i <= 9 || 16 <= i && i <= 18)
                    {
                        m_Rmvtpl[i] = 0.1905;
                    }
                    else
                    {
                        // Reached for hours 10 to 15 and 19 to 21.
                        m_Rmvtpl[i] = 0.0952;
                    }
                }
            }
            else
                throw new NotSupportedException("Type d'usage non supporté");
        }

        private void Calcul_Constantes()
        {
            // The area m_Spl * m_Npl divided by m_Net and by m_Rl gives the squared width. Example
            // with 20 places and m_Net 1: width sqrt(240 / 2) ≈ 10.95, length ≈ 21.91, perimeter ≈
            // 65.73, mean path 65.73 * 0.25 * 2 ≈ 32.86, travel time 32.86 / 10000 ≈ 0.0033, so
            // m_Dmvmvt ≈ 0.0133.
            m_Larg = System.Math.Sqrt(m_Spl * m_Npl / (m_Net * m_Rl));
            m_Long = m_Rl * m_Larg;
            m_Peri = 2.0 * (m_Long + m_Larg);
            m_Lmoytraj = m_Peri * 0.25 * (m_Net + 1);
            m_Dtraj = m_Lmoytraj / m_Vmoy;
            m_Dmvmvt = m_Dfix + m_Dtraj;
        }

        private void Calcul_Ouverture_Parking()
        {
            // Starts closed, so a day marked 0 in m_NbjO, or a null range, leaves the parking
            // closed.
            m_Ouv = 0;
            // Jour_annee counts from 1, hence the -1 index into the 365-entry table.
            if (m_NbjO[Cadenceur.Jour_annee.Valeur - 1] == 1)
            {
                // Days before SAM use the weekday range; weekends, and weekdays with no weekday
                // range, fall through to the weekend range.
                if (Cadenceur.Jsem.Valeur < RT_Jour.SAM && m_PlagOse != null)
                {
                    int heure = Cadenceur.Heure_Legal.Valeur;
                    if (m_PlagOse[0] <= heure && heure < m_PlagOse[1])
                    {
                        m_Ouv = 1;
                    }
                    else
                    {
                        m_Ouv = 0;
                    }
                }
                else if (m_PlagOwe != null)
                {
                    int heure = Cadenceur.Heure_Legal.Valeur;
                    if (Entree_Parking.Type_Usage == E_Typologie_Parking.RESTAURATION)
                    {
                        // Restaurant parkings stay closed all Sunday whatever the weekend range
                        // says.
                        if (Cadenceur.Jsem.Valeur == RT_Jour.DIM)
                        {
                            m_Ouv = 0;
                        }
                        else
                        {
                            if (m_PlagOwe[0] <= heure && heure < m_PlagOwe[1])
                            {
                                m_Ouv = 1;
                            }
                            else
                            {
                                m_Ouv = 0;
                            }
                        }
                    }
                    else if (m_PlagOwe[0] <= heure && heure < m_PlagOwe[1])
                    {
                        m_Ouv = 1;
                    }
                    else
                    {
                        m_Ouv = 0;
                    }
                }
            }
        }

        private void Calcul_Mode_Regulation_Eclairage()
        {
            m_Det = 0;
            if (m_NbjO[Cadenceur.Jour_annee.Valeur - 1] == 1)
            {
                if (Cadenceur.Jsem.Valeur < RT_Jour.SAM && m_PlagDse != null)
                {
                    int heure = Cadenceur.Heure_Legal.Valeur;
                    // Length / 2 pairs are checked and a trailing odd element is ignored. With {8,
                    // 12, 18, 22}, hours 10 and 20 give 1 and hour 12 gives 0.
                    for (int i = 0; i < m_PlagDse.Length / 2; i++)
                    {
                        if (m_PlagDse[2*i] <= heure && heure < m_PlagDse[2*i+1])
                        {
                            m_Det = 1;
                            break;
                        }
                    }
                }
                else if (m_PlagDwe != null)
                {
                    int heure = Cadenceur.Heure_Legal.Valeur;
                    for (int i = 0; i < m_PlagDwe.Length / 2; i++)
                    {
                        if (m_PlagDwe[2 * i] <= heure && heure < m_PlagDwe[2 * i + 1])
                        {
                            m_Det = 1;
                            break;
                        }
                    }
                }
            }
        }

        private void Calcul_Puissance_Absorbee_Eclairage()
        {
            // Heure_Legal indexes the 24-entry profile, so it must be between 0 and 23.
            int t = Cadenceur.Heure_Legal.Valeur;
            // Open: installed power times the hourly factor, cut to m_TauDet of that in detection
            // hours; closed: installed power times m_Ex. Example with 1500 installed, open, factor
            // 1 and detection on: 1500 * 0.2 = 300.
            m_Wecl_parking = m_Pec_ins * ((m_Ouv * m_Fh[t] * ((1 - m_Det) + m_Det * m_TauDet)) + ((1 - m_Ouv) * m_Ex));
            m_Eec = m_Eec + m_Wecl_parking;
        }

        private void Calcul_Besoin_Debit_Horaire_Ventilation()
        {
            if (m_NbjO[Cadenceur.Jour_annee.Valeur - 1] == 1)
            {
                int t = Cadenceur.Heure_Legal.Valeur;
                // Vehicles moving this hour, then their CO output over the movement time, then the
                // airflow obtained by dividing by m_CCOlim * m_Effvent = 0.000025, so m_Dreq =
                // 40000 * m_ProdCO. Tertiary, 20 places, hour 8: 6.154 vehicles, about 0.0286 CO,
                // airflow about 1145.
                m_Nveh = m_Npl * m_Rutil * m_Rmvtpl[t];
                m_ProdCO = m_ProdCOveh * m_Nveh * m_Dmvmvt;
                m_Dreq = m_ProdCO / (m_CCOlim * m_Effvent);
            }
            else
                m_Dreq = 0;
        }

        private void Calcul_Pvent_Parking_Ferme_Hors_Habitat()
        {
            Calcul_Besoin_Debit_Horaire_Ventilation();
            // No demand, including on closed days, means no fan power.
            if (m_Dreq == 0)
            {
                m_Wvent_parking = 0;
            }
            else
            {
                // Below Dvent1 the power scales on Pvent1 / Dvent1, otherwise on Pvent2 / Dvent2.
                // With the 20-place defaults, 1145 < 9000 gives 1145 * 100 / 9000 ≈ 12.7.
                if (Dvent1 > m_Dreq)
                    m_Wvent_parking = m_Dreq * m_Pvent1 / m_Dvent1;
                else
                    m_Wvent_parking = m_Dreq * m_Pvent2 / m_Dvent2;
            }
        }


        private void Calcul_Wvent_parking()
        {
            // The constructor assigns a method on every branch, so each Run sets m_Wvent_parking.
            m_Calcul_Wvent_parking?.Invoke();
        }

        private void Calcul_Pvent_Parking_Ferme_Habitat_Regule()
        {
            int jour = Cadenceur.Jour_annee.Valeur;
            int heure = Cadenceur.Heure_Legal.Valeur;
            // Power follows the habitat movement profile: 40 * 20 places * 0.1905 ≈ 152.4 at hour
            // 8, and zero at hours 0 to 6, 22 and 23.
            if (m_NbjO[jour - 1] == 1)
                m_Wvent_parking = m_Pvent600 * m_Npl * m_Rutil * m_Rmvtpl[heure];
            else
                m_Wvent_parking = 0;
        }

        private void Calcul_Pvent_Parking_Ferme_Habitat_Non_Regule()
        {
            // Constant every hour and every day, ignoring m_NbjO and the hourly profile: 40 * 20 =
            // 800 for 20 places.
            m_Wvent_parking = m_Pvent600 * m_Npl * m_Rutil;
        }

        private void Calcul_Pvent_Nul()
        {
            m_Wvent_parking = 0;
        }

        public void Run()
        {
            int t = Cadenceur.T_Simul.Valeur;
            // Ventilation does not depend on the opening state, but lighting needs m_Ouv and m_Det
            // from the two calls before it in this same step.
            Calcul_Wvent_parking();
            Calcul_Ouverture_Parking();
            Calcul_Mode_Regulation_Eclairage();
            Calcul_Puissance_Absorbee_Eclairage();
            // Outputs are indexed by the simulation step, while the profiles use the legal hour.
            m_Data_Sortie_Parking.O_Wecl_parking[t] = m_Wecl_parking;
            m_Data_Sortie_Parking.O_Wvent_parking[t] = m_Wvent_parking;
        }

        #region IMPORT
        public E_Type_Parking Type_Parking
        {
            get { return m_Type_Parking; }
            set { m_Type_Parking = value; }
        }

        public int[] NbjO
        {
            get { return m_NbjO; }
            set { m_NbjO = value; }
        }
        public double Pec_ins { get => m_Pec_ins; set => m_Pec_ins = value; }
        public int[] PlagOse { get => m_PlagOse; set => m_PlagOse = value; }
        public int[] PlagOwe { get => m_PlagOwe; set => m_PlagOwe = value; }
        public int[] PlagDse { get => m_PlagDse; set => m_PlagDse = value; }
        public int[] PlagDwe { get => m_PlagDwe; set => m_PlagDwe = value; }
        public int Ex { get => m_Ex; set => m_Ex = value; }
        public E_Typologie_Parking Type_Usage { get => m_Type_Usage; set => m_Type_Usage = value; }
        public int Net { get => m_Net; set => m_Net = value; }
        public double Npl { get => m_Npl; set => m_Npl = value; }
        public double Dvent1 { get => m_Dvent1; set => m_Dvent1 = value; }
        public double Dvent2 { get => m_Dvent2; set => m_Dvent2 = value; }
        public double Pvent1 { get => m_Pvent1; set => m_Pvent1 = value; }
        public double Pvent2 { get => m_Pvent2; set => m_Pvent2 = value; }
        public double Pvent600 { get => m_Pvent600; set => m_Pvent600 = value; }
        public int Reg { get => m_Reg; set => m_Reg = value; }
        #endregion IMPORT

        private delegate void Calcul_Consommation_Horaire_Ventilateur();
    }
}
