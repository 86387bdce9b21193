/*
 * Engine-side contract for a building, extending IObjetBase. It exposes its masks, zones, lifts,
 * escalators, photovoltaic installations, buffer spaces and automatic protection-management
 * extensions as enumerators, and its orientation data as one object. Every member is get-only.
 */
#region "Importations"
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System.Numerics;
using COMETH.Moteur.Bat.Baie;
using COMETH.Moteur.Bat.Zone;
using COMETH.Moteur.Eex.Meteo;
using RE2020.Extensions;
using COMETH.Moteur.Pv.Photovoltaique;
using RE2020.Extensions.EspaceTampon;
using RE2020.Extensions.PlugOut;
#endregion

namespace COMETH.Moteur.Bat.Batiment
{
    public interface ICOMETH_Batiment : IObjetBase
    {
        #region parametres

        IEnumerator<ICOMETH_Data_Masque> IMasque_iterator
        {
            get;
        }
        IEnumerator<ICOMETH_Zone> IZone_iterator
        {
            get;
        }
        IEnumerator<Ascenseur.ICOMETH_Ascenseur> IAscenseur_iterator
        {
            get;
        }
        IEnumerator<Escalator.ICOMETH_Escalator> IEscalator_iterator
        {
            get;
        }
        IEnumerator<ICOMETH_PV_install> IPV_install_iterator
        {
            get;
        }
        ICOMETH_Bati_Ori IBati_Ori { get; }
        IEnumerator<ICOMETH_Data_Espace_Tampon> IEspace_Tampon_iterator { get; }

        IEnumerator<IData_Gestion_Auto_Protection_Mobile_Extension> IGestion_Auto_PM_Iterator { get; }
        #endregion
    }
}
