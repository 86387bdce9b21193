namespace COMETH.Moteur.Bat.Ascenseur
{
    /// <summary>
    /// Technologie de la machine d'ascenseur
    /// </summary>
    public enum E_Typologie_Ascenseur
    {
        /// <summary>
        /// Any value beyond these four makes both init switches throw a SimulationException.
        /// </summary>
        Adherence,
        Hydraulique,
        Tambour_Enroulement,
        Fixe_Enroulement
    }

    /// <summary>
    /// Etat de l'ascenseur (en service à l'arrêt ou en mouvement)
    /// </summary>
    public enum E_Etat_Ascenseur
    {
        Service,
        Mobile
    }
}
