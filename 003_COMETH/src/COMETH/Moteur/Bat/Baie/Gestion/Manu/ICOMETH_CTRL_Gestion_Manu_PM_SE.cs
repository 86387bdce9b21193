namespace COMETH.Moteur.Bat.Baie.Gestion.Manu
{
    /// <summary>
    /// Paramètres de la gestion manuelle des protections mobiles (store extérieur) : ceux de la gestion volet/store
    /// </summary>
    public interface ICOMETH_CTRL_Gestion_Manu_PM_SE : ICOMETH_CTRL_Gestion_Manu_PM_V
    {
    }

    /// <summary>
    /// Ouvrant splits into Ouvrant_D and Ouvrant_ND on presence detection; see
    /// Calcul_Type_GPM_Manu.
    /// </summary>
    public enum E_Type_GPM_Manu_SE_V
    {
        Ouvrant_D,
        Ouvrant_ND,
        Coulissant,
        E_Coulissant
    }
}
