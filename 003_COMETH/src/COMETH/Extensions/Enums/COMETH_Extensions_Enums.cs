namespace COMETH.Extensions.Enums
{
    /// <summary>
    /// Appoint de la cogénération séparé ou intégré (sert d'indice dans COMETH_Constantes.m_Taplp_coge ; aucune valeur n'est nommée par le code)
    /// </summary>
    public enum E_Cogeneration_Appoint_Separe_Integre
    {
    }
}

namespace COMETH.Extensions.Enums.Bat
{
    /// <summary>
    /// Type de protection mobile
    /// </summary>
    public enum E_Type_PM
    {
        /// <summary>
        /// Values are implicit and start at 0 in declaration order. Inserting or reordering a
        /// member shifts every later value, and the aliases below move with them.
        /// </summary>
        Vitrage_Seul,
        Store_Int,
        Store_Ext,
        PM_Optimisee_angle_incidence_et_classique,
        T_PM_NO_MOBILE_SHADING_DEVICE,
        T_PM_OUTER_SHUTTER_BLINDS,
        T_PM_INTEGRATED_SHADING_DEVISE,
        T_PM_UNDEFINED_DEVISE,
        // COMETH_Groupe donne T_PM_NO_MOBILE_SHADING_DEVICE à une baie sans protection mobile et T_PM_OUTER_SHUTTER_BLINDS à un store vénitien, que la baie et l'assemblage des gestions lisent sous ces noms
        PM_Non = T_PM_NO_MOBILE_SHADING_DEVICE,
        /// <summary>
        /// An alias equals its target, so the two cannot both be case labels in one switch, and
        /// ToString may return either name.
        /// </summary>
        Store_Venitien = T_PM_OUTER_SHUTTER_BLINDS
    }
}
