// Remplacement minimal de GARTARA.SimulParam (bibliothèque du fabricant, non disponible) : seuls les membres utilisés par COMETH.
using System;
using RE2020.Extensions;
using COMETH.Moteur.Cadenceur;

namespace GARTARA.SimulParam
{
    /// <summary>Accès statique au cadenceur de la simulation du fil courant.</summary>
    public static class Cadenceur
    {
        private static COMETH_CadenceurDuProjetCourant Courant
        {
            get { return COMETH_PoolDeCadenceur.get_Cadenceur(System.Threading.Thread.CurrentThread.ManagedThreadId); }
        }

        public static ISortieMoteur<int> Duree_Simul { get { return Courant.Duree_Simul; } }

        public static event EventHandler OnEndHour
        {
            add { Courant.OnEndHour += value; }
            remove { Courant.OnEndHour -= value; }
        }
    }
}
