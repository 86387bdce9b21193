/*
 * Abstract base for reversible thermodynamic generators: subclasses supply the group id and the
 * heating and cooling sub-posts, and Init_Variables also zeroes the rejected power exposed through
 * Phi_Rejet.
 */
using COMETH.Data.Entree.Gen.Data_Generateur;
using COMETH.Data.Sortie.Gen.Data_Generateur;
using COMETH.Moteur.Generique;

namespace COMETH.Moteur.Gen.Generateur.Thermodynamique.Modeles_RT.Reversible
{
    abstract class COMETH_Generateur_Thermodynamique_Reversible : COMETH_Generateur, IMoteur_Generateur_Thermodynamique_Reversible
    {
        public abstract int IdGroupe { get; }
        public abstract COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Chauffage { get; }
        public abstract COMETH_Generateur_Thermodynamique_MonoPoste Generateur_Thermo_Refroidissement { get; }
        protected COMETH_Generateur_Thermodynamique_Reversible(COMETH_Data_Generateur_Thermodynamique_Reversible aGenerateur, COMETH_Data_Sortie_Generateur aData_Sortie_Generateur, int aPos_Gen,int  aId_raccord_gnr)
            : base(aGenerateur, aData_Sortie_Generateur, aPos_Gen, aId_raccord_gnr)
        {
        }

        public override void Init_Variables()
        {
            base.Init_Variables();
            // Rejection is zeroed on every reset, so a step that does not recompute it reports
            // none.
            m_Phi_Rejet = 0;
        }
        public virtual double Phi_Rejet
        {
            get { return m_Phi_Rejet; }
            set { m_Phi_Rejet = value; }
        }


    }
}
