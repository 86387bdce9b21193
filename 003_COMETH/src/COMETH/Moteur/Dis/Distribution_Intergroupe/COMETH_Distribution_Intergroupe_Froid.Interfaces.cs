/*
 * Declares two internal parameterless void delegates, DCalcul_Energies_Pertes and DCalcul_Reseau,
 * and an interface that exposes a read-only ICOMETH_Gestion_Regulation_Intergroupe_Froid.
 */
using COMETH.Moteur.Dis.Gestion_Regulation_Distribution_Intergroupe;
using RE2020.Extensions;

namespace COMETH.Moteur.Dis.Distribution_Intergroupe
{
  internal delegate void DCalcul_Energies_Pertes();
  internal delegate void DCalcul_Reseau();

  public interface ICOMETH_Distribution_Intergroupe_Froid
  {
    ICOMETH_Gestion_Regulation_Intergroupe_Froid IGes_Reg_Primaire_Froid { get; }
  }
}
