/*
 * Extends the electric reversible heat pump with two values. Ret_Gnr is read from input data at
 * construction. Phi_Rejet_Exp_Ch is a heating rejection value that can be set from outside and is
 * reset to zero at each new hour.
 */
using System;
using COMETH.Exceptions;
using COMETH.Data.Entree.Gen.Data_Generateur.Thermodynamique;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Moteur.Generique;
using RE2020.Extensions;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible
{
    /// <summary>
    /// Représente un générateur thermodynamique électrique réversible sous forme d’une U.PAC air extérieur d'un pompe à chaleur réversible sur air extérieur.
    /// </summary>
    class COMETH_Generateur_Thermodynamique_Elec_Ambiance : COMETH_Generateur_Thermodynamique_Elec_Reversible
    {
        #region FIELDS

        /// <summary>
        /// Settable through Phi_Rejet_Exp_Ch; in this class only the hourly handler writes it.
        /// </summary>
        protected double m_Phi_Rejet_Exp_Ch;
        protected double m_Ret_Gnr;
        #endregion FIELDS

        #region METHODS

        #region PROPERTIES

        public double Phi_Rejet_Exp_Ch { get { return m_Phi_Rejet_Exp_Ch; } set { m_Phi_Rejet_Exp_Ch = value; } }
        public double Ret_Gnr { get { return m_Ret_Gnr; } set { m_Ret_Gnr = value; } }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public COMETH_Generateur_Thermodynamique_Elec_Ambiance(COMETH_Data_Generateur_Thermodynamique_Elec_Reversible aDataGenerateur,
                                                            COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen,
                                                            int aId_raccord_gnr)
            : base(aDataGenerateur, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
            // Ret_Gnr is taken from the reversible input data; its property allows it to be
            // changed later.
            m_Ret_Gnr = aDataGenerateur.Ret_Gnr;
        }

        /// <summary>
        /// Runs the base new-hour handling first, then clears the heating rejection so a value set
        /// in one hour does not carry into the next.
        /// </summary>
        protected override void COMETH_Generateur_OnNewHour(object sender, EventArgs e)
        {
            base.COMETH_Generateur_OnNewHour(sender, e);
            m_Phi_Rejet_Exp_Ch = 0;
        }

        #endregion CONSTRUCTORS

        #endregion METHODS
    }
}
