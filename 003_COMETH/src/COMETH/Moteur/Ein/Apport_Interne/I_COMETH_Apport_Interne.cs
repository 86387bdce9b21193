namespace COMETH.Moteur.Ein.Apport_Interne
{
    /// <summary>
    /// Read-only view of internal gains, split into radiative and convective parts for occupation
    /// and for equipment. Phi_ values are in watts.
    /// </summary>
    internal interface I_COMETH_Apport_Interne
    {
        #region Apports Internes Partie Occupée
        /// <summary>
        /// Calcul de l'apport interne radiatif lié à l’occupation en (W)
        /// </summary>
        double Phi_Int_Rad { get; }

        /// <summary>
        /// Calcul de l'apport interne convectif lié à l’occupation en (W)
        /// </summary>
        double Phi_Int_Conv { get; }

        /// <summary>
        /// Calcul de l'apport interne radiatif partie occupée en (W)
        /// </summary>
        double Phi_Int_Rad_Occ { get; }

        /// <summary>
        /// Calcul de l'apport interne convectif partie occupée en (W)
        /// </summary>
        double Phi_Int_Conv_Occ { get; }
        #endregion

        #region Apports internes partie inoccupée
        /// <summary>
        /// Méthode permettant de calculer les apports internes partie inoccupée
        /// </summary>
        double Omega_Int_Occ { get; }

        /// <summary>
        /// Calcul de l'apport interne radiatif lié aux équipements en (W)
        /// </summary>
        double Phi_Int_Rad_Proc { get; }

        /// <summary>
        /// Calcul de l'apport interne convectif lié aux équipements en (W)
        /// </summary>
        double Phi_Int_Conv_Proc { get; }

        /// <summary>
        /// Calcul de l'apport interne radiatif lié aux équipements en (W)
        /// </summary>
        double Omega_Int_Proc { get; }
        #endregion
    }
}
