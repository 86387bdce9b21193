/*
 * Contract, extending IObjetBase, for a PCAD object. Pos_Gen, Type_Gest_Ch and Theta_Wm_Ch carry
 * the same names and types as on ICOMETH_Gestion_Regulation_Generation, and are settable. It
 * links, read-only, to a solar loop, one centralised ballon assembly and any number of
 * decentralised ones.
 */
using COMETH.Data.Entree.Dis;
using COMETH.Data.Entree.Gen;
using COMETH.Data.Entree.Sto;
using COMETH.Data.Entree.Sto.Data_PCAD;
using COMETH.Moteur.Bat.RC;
using RE2020.Extensions.Boucle_Solaire;
using RE2020.Extensions.Interfaces_Extension.Enums;
using System.Collections.Generic;
using RE2020.Extensions.Distribution_Intergroupe_Chaud;
using RE2020.Extensions.Distribution_Intergroupe_ECS;

namespace COMETH.Moteur.Sto.PCAD
{
    public interface ICOMETH_PCAD : RE2020.Extensions.IObjetBase
    {
        int Pos_Gen { get; set; }
        RE2020.Extensions.E_Type_PCAD Type_PCAD { get; set; }
        RE2020.Extensions.E_Type_Gestion_Chaud Type_Gest_Ch { get; set; }
        double Theta_Wm_Ch { get; set; }

        /// <summary>
        /// Getter only, so the solar loop link cannot be replaced through this contract.
        /// </summary>
        ICOMETH_Data_Boucle_Solaire IBoucle_solaire {get;}
        /// <summary>
        /// The centralised assembly is a single concrete object, whereas decentralised assemblies
        /// come through an RE2020 interface enumerator that must be advanced with MoveNext.
        /// </summary>
        COMETH_Data_Assemblage_Ballon_Centralise_PCAD IAssemblage_Ballon_Centralise_PCAD { get; }
        IEnumerator<RE2020.Extensions.ICOMETH_Data_Assemblage_Ballon_Decentralise_PCAD > IAssemblage_Ballon_Decentralise_PCAD_Iterator { get; }

    }    
}
