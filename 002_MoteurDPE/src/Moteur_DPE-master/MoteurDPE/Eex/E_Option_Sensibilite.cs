/*
 * Empty class whose constructor does nothing and which holds no state.
 */
namespace MoteurDPE.RT2012.Entree.Eex
{
    class E_Option_Sensibilite
    {
        public E_Option_Sensibilite() {

        }
    }
}
