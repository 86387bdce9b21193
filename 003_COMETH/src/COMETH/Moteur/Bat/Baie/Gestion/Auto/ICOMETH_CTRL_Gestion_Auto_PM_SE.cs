namespace COMETH.Moteur.Bat.Baie.Gestion.Auto
{
    /// <summary>
    /// Paramètres de la gestion automatique des protections mobiles (store extérieur) : ceux de la gestion volet/store
    /// </summary>
    public interface ICOMETH_CTRL_Gestion_Auto_PM_SE : ICOMETH_CTRL_Gestion_Auto_PM_V
    {
    }

    /// <summary>
    /// Chooses how Calcul_Jour decides day or night; only Horaires_specifiques reads the
    /// M_Horl_Jour hour table.
    /// </summary>
    public enum E_Type_Horl
    {
        Jour_complet,
        Jour_avec_nuit,
        Horaires_specifiques
    }
}
