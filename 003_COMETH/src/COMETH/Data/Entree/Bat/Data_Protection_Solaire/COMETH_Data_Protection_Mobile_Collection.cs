/*
 * Typed by ICOMETH_Protection_Mobile, so it holds any mobile protection implementation, not only
 * COMETH_Data_Protection_Mobile_Autre.
 */
using COMETH.Moteur.Bat.Protection_Solaire;
using RE2020.Extensions;

namespace COMETH.Data.Entree.Bat.Data_Protection_Solaire
{
    public class COMETH_Data_Protection_Mobile_Collection : COMETH_Data_Base_Collection<ICOMETH_Protection_Mobile>
    {

    }
}
