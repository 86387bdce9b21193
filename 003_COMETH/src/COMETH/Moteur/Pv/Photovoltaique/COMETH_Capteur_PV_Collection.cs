namespace COMETH.Moteur.Pv.Photovoltaique
{
    /// <summary>
    /// <para>
    /// Collection de capteur PV
    /// </para>
    /// </summary>
    public class COMETH_Capteur_PV_Collection : COMETH_Collection_Base<COMETH_Capteur_PV>
    {
    }
}
