// Remplacement minimal de GARTARA_Data (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System;
using COMETH.Moteur.Cadenceur;

namespace GARTARA_Data
{
    /// <summary>Décrit une donnée de sortie (libellé, unité, visibilité).</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false)]
    public class GARTARA_Data_PropertyAttribute : Attribute
    {
        public string Title { get; set; }
        public string Unit { get; set; }
        public int Visible { get; set; } = 1;
    }

    /// <summary>Horodateur : donne le cadenceur de la simulation du fil courant.</summary>
    public static class GARTARA_Horodateur
    {
        public static COMETH_CadenceurDuProjetCourant Cadenceur
        {
            get { return COMETH_PoolDeCadenceur.get_Cadenceur(System.Threading.Thread.CurrentThread.ManagedThreadId); }
        }
    }
}
