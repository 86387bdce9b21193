namespace COMETH.Moteur.Gen.Generateur
{
    /// <summary>
    /// Générateur thermodynamique réversible : un générateur mono-poste pour le chauffage et un pour le refroidissement
    /// </summary>
    internal interface IMoteur_Generateur_Thermodynamique_Reversible
    {
        /// <summary>
        /// Read separately by heating and cooling callers. The water-loop wrapper forwards both
        /// from the generator it wraps.
        /// </summary>
        COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Chauffage { get; }
        COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Refroidissement { get; }
    }
}
