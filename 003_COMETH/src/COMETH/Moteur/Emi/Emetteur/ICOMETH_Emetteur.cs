/*
 * Read-write contract, extending IObjetBase, for an emitter's numeric parameters and its link to a
 * Bouche_Conduit. Every member has both a getter and a setter, so any holder of the interface can
 * overwrite them.
 */
using COMETH.Moteur.Bat.RC;
using COMETH.Moteur.Gen.Gestion_Regulation_Generation;
using RE2020.Extensions;
using RE2020.Extensions.Interfaces_Extension;
using RE2020.Extensions.Interfaces_Extension.Enums;
using System.CodeDom;
using System.ComponentModel.Composition;

namespace COMETH.Moteur.Emi.Emetteur
{
    public interface ICOMETH_Emetteur : IObjetBase
    {
        double Pem_conv { get; set; }
        double Psd { get; set; }
        double Delta_Temp_vt { get; set; }
        double Delta_presence_ch { get; set; }
        double Cem { get; set; }
        double Delta_Temp_vs { get; set; }
        double Per_dos { get; set; }
        double Rat_em { get; set; }
        /// <summary>
        /// IdBoucheConduit is a plain int rather than a nullable one, so it always holds some value
        /// even when this flag is false; read the two together.
        /// </summary>
        bool IsConnectedToBoucheConduit { get; set; }
        int IdBoucheConduit { get; set; }
    }
}
