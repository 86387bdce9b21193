using Math_GARTARA;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Ven.Calcul_Ventil
{
    /// <summary>
    /// Classe de la collection de l'échange d'air
    /// </summary>
    internal class COMETH_Echange_Air_Collection
    {
        /// <summary>
        /// Collection d'échange d'air
        /// </summary>
        private COMETH_Echange_Air[] m_COMETH_Echange_Air;

        /// <summary>
        /// Count
        /// </summary>
        private int m_Count;

        /// <summary>
        /// Capacity
        /// </summary>
        private int m_Capacity;

        /// <summary>
        /// meq
        /// </summary>
        private double m_Meq = 0;

        /// <summary>
        /// teq
        /// </summary>
        private double m_Teq = 0;

        /// <summary>
        /// weq
        /// </summary>
        private double m_Weq = 0;

        /// <summary>
        /// heq
        /// </summary>
        private double m_Heq = 0;

        /// <summary>
        /// Constructeur
        /// </summary>
        /// <param name="aCapacity">Capacité de la collection</param>
        public COMETH_Echange_Air_Collection(int aCapacity) {
            // The array has a fixed size and never grows, so Count must stay below aCapacity.
            // Slots start null and must be filled through Current or the indexer before
            // Melange_Air reads them.
            m_COMETH_Echange_Air = new COMETH_Echange_Air[aCapacity];
            m_Capacity = aCapacity;
            m_Count = 0;
        }

        /// <summary>
        /// Accesseur de la collection d'échange d'air
        /// </summary>
        public COMETH_Echange_Air[] COMETH_Echange_Air {
            get {
                return m_COMETH_Echange_Air;
            }

            set {
                m_COMETH_Echange_Air = value;
            }
        }

        /// <summary>
        /// Accesseur de l'entier Count
        /// </summary>
        public int Count {
            get {
                return m_Count;
            }

            set {
                m_Count = value;
            }
        }

        /// <summary>
        /// Accesseur de l'entier Capacité
        /// </summary>
        public int Capacity {
            get {
                return m_Capacity;
            }

            set {
                m_Capacity = value;
            }
        }

        /// <summary>
        /// Indexeur pour la collection d'échanges d'air, la collection retourne le COMETH_Echange_Air correspondant à l'entier en entrée
        /// </summary>
        /// <param name="i">Index voulu de l'échange d'air</param>
        public COMETH_Echange_Air this[int i] {
            get {
                return m_COMETH_Echange_Air[i];
            }
            set {
                m_COMETH_Echange_Air[i] = value;
            }
        }

        /// <summary>
        /// Accesseur de la variable meq
        /// </summary>
        public double Meq {
            get {
                return m_Meq;
            }
        }

        /// <summary>
        /// Accesseur de la variable teq
        /// </summary>
        public double Teq {
            get {
                return m_Teq;
            }
        }

        /// <summary>
        /// Accesseur de la variable weq
        /// </summary>
        public double Weq {
            get {
                return m_Weq;
            }
        }

        /// <summary>
        /// Accesseur de la variable heq
        /// </summary>
        public double Heq {
            get {
                return m_Heq;
            }
        }

        /// <summary>
        /// Clear : réinitialise n compteur à 0
        /// </summary>
        public void Clear() {
            // Only the counter is reset. The stored objects stay in place and are overwritten as
            // slots are reused.
            m_Count = 0;
        }

        /// <summary>
        /// Retourne l'objet incrémenté par l'indexeur (Current)
        /// </summary>
        public COMETH_Echange_Air Current {
            get {
                // This is the slot at Count, meaning the next free one, not the last filled. The
                // intended use is to set Current and then call MoveNext. Once Count reaches the
                // capacity, this access goes out of range.
                return m_COMETH_Echange_Air[m_Count];
            }
            set {
                m_COMETH_Echange_Air[m_Count] = value;
            }
        }

        /// <summary>
        /// Incrémente Count de 1
        /// </summary>
        public void MoveNext() {
            m_Count += 1;
        }

        /// <summary>
        /// Mélange les différents débits d'air entrants de la collection pour avoir un débit d'air équivalent
        /// </summary>
        public void Melange_Air() {
            m_Meq = 0;
            m_Teq = 0;
            m_Weq = 0;
            m_Heq = 0;
            // Only the first Count entries are mixed. Entries beyond that, left from an earlier
            // fill, are ignored.
            for (int i = 0; i < m_Count; i++) {
                m_Meq += this[i].Qmaj;
                m_Teq += (this[i].Qmaj * this[i].Taj);
                m_Weq += (this[i].Qmaj * this[i].Wj);
                // This is moist-air enthalpy in J/kg, weighted by mass flow. For example, T = 20
                // and W = 0.008 give (1006 + 14.64)*20 + 20000 ≈ 40413.
                m_Heq += (((1006.0 + 1830.0 * this[i].Wj) * this[i].Taj) + (2.5e6 * this[i].Wj)) * this[i].Qmaj;
            }
            // With Count = 0 the results all stay 0. Otherwise they become mass-weighted means.
            // For example, 1 kg/s at 10 °C plus 3 kg/s at 20 °C gives Teq = 17.5.
            if (m_Meq != 0) {
                m_Teq = m_Teq / m_Meq;
                m_Weq = m_Weq / m_Meq;
                m_Heq = m_Heq / m_Meq;
            }
        }
    }
}
