using RE2020.Extensions;
using RE2020.Extensions.Enums;

namespace COMETH.Moteur.Ven.Calcul_Ventil
{
    /// <summary>
    /// Classe de l'échange d'air
    /// </summary>
    internal class COMETH_Echange_Air : COMETH_Objet, I_COMETH_Echange_Air, IMoteur_Echange_Air
    {
        /// <summary>
        /// Type de l'échange d'air
        /// </summary>
        public E_Type_Echange_Air Type_aj { get; set; }

        /// <summary>
        /// Débit massique d'air d'apport
        /// </summary>
        private double m_Qmaj = 0;

        /// <summary>
        /// Température de l'air d'apport
        /// </summary>
        private double m_Taj = 0;

        /// <summary>
        /// Hygrométrie de l'air d'apport
        /// </summary>
        private double m_Wj = 0;

        /// <summary>
        /// Accesseur de Qmj
        /// </summary>
        public double Qmaj {
            get {
                return m_Qmaj;
            }
            set {
                m_Qmaj = value;
            }
        }

        /// <summary>
        /// Accesseur de Taj
        /// </summary>
        public double Taj {
            get {
                return m_Taj;
            }
            set {
                m_Taj = value;
            }
        }

        /// <summary>
        /// Accesseur de Wj
        /// </summary>
        public double Wj {
            get {
                return m_Wj;
            }
            set {
                m_Wj = value;
            }
        }

        /// <summary>
        /// Constructeur
        /// </summary>
        public COMETH_Echange_Air() {

        }

        /// <summary>
        /// Copie l'objet dans le paramètre d'entrée
        /// </summary>
        /// <param name="aDestination"></param>
        public void CopyTo(COMETH_Echange_Air aDestination) {
            // Only the flow, temperature and humidity are copied. Type_aj stays as it was on the
            // destination.
            aDestination.Qmaj = m_Qmaj;
            aDestination.Taj = m_Taj;
            aDestination.Wj = m_Wj;
        }

        /// <summary>
        /// Retourne la température du groupe
        /// </summary>
        /// <param name="aSender"></param>
        public void Get_T_From_Groupe(COMETH.Moteur.Bat.RC.COMETH_Rc aSender) {
            // The temperature comes from the RC node and the humidity from the group, through two
            // separate calls. Each one leaves the other value unchanged.
            m_Taj = aSender.Temp_air;
        }

        /// <summary>
        /// Retourne l'humidité du groupe
        /// </summary>
        /// <param name="aSender"></param>
        public void Get_W_From_Groupe(COMETH.Moteur.Bat.Groupe.COMETH_Groupe aSender) {
            m_Wj = aSender.Wi_fin;
        }
    }
}
