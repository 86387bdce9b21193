/*
 * Groups every ECS group distribution and combines their hourly results: the highest supply
 * temperature, the total volume and the total requested load. Init adds each emitter's surface
 * share into a per-group dictionary. Run recomputes the requested load each hour and turns it into
 * per-group shares of the total. These two methods share the per-group dictionaries passed in by
 * the caller and the m_List_Gr group list.
 */
using System;
using RE2020.Extensions.Distribution_Groupe_ECS;
using System.Collections.Generic;

namespace COMETH.Moteur.Dis.Distribution_Groupe_ECS
{
    internal class COMETH_Distribution_Groupe_ECS_Collection : COMETH_Collection_Base<IMoteur_Distribution_Groupe_ECS>, IMoteur_Distribution_Groupe_ECS_Collection
    {
        private int m_Id_encl_e;
        private List<int> m_List_Gr = new List<int>();

     

        public COMETH_Distribution_Groupe_ECS_Collection() { }

        public double Theta_depart_prim_e
        {
            get
            {
                // Starts at −273 and keeps the largest supply temperature, so an empty collection
                // returns −273.
                double theta_dep_1st  = - 273;

                foreach (var D_Dist_Groupe_ECS in this)
                {
                    theta_dep_1st = Math.Max(theta_dep_1st, D_Dist_Groupe_ECS.theta_2nd_e);
                }

                return theta_dep_1st;
            }
        }
      

        public double V_ef_ECS
        {
            get
            {
                double V_ef_ECS = 0;
                foreach (var Dist_Groupe_ECS in this)
                {
                    V_ef_ECS +=  Dist_Groupe_ECS.V_ef_ECS;
                }

                return V_ef_ECS;
            }
        }

        public List<int> List_Gr
        {
            get
            {
                return m_List_Gr;
            }
            set
            {
                m_List_Gr = value;
            }
        }
        public int Id_encl_e
        {
            get
            {
                return m_Id_encl_e;
            }
        }

        private double m_Phi_ds_req_Ecs;

        public double Phi_ds_req_Ecs
        {
            get
            {
                return m_Phi_ds_req_Ecs;
            }
        }

        public void Init(Dictionary<int, double> a_Rat_Surf_Gr_Ecs, double m_Adess_e)
        {
            foreach (var Dist_Groupe_ECS in this)
            {
                // Adds onto an existing entry, so every group index met here must already be a key
                // in the dictionary. For agr = 50 and m_Adess_e = 200 it adds 0.25.
                a_Rat_Surf_Gr_Ecs[Dist_Groupe_ECS.Groupe.Index] += Dist_Groupe_ECS.Emetteur_ECS.Agr_em_e / m_Adess_e;
            }

        }

        public void Run(Dictionary<int, double> a_Rat_Bes_Gr_Ecs, Dictionary<int, double> a_Rat_Surf_Gr_Ecs)
        {

            m_Id_encl_e = 0;
            // Only the groups in m_List_Gr are reset here and normalised below.
            foreach (var i in m_List_Gr)
                a_Rat_Bes_Gr_Ecs[i] = 0;
            m_Phi_ds_req_Ecs = 0;

            foreach (var Dist_Groupe_ECS in this)
            {
                Dist_Groupe_ECS.Run();
                m_Phi_ds_req_Ecs += Dist_Groupe_ECS.Phi_Sys_2nd_Ecs;
                // Set to 1 if any distribution reports a positive generation index this hour.
                if (Dist_Groupe_ECS.Id_encl_e > 0) m_Id_encl_e = 1;
                a_Rat_Bes_Gr_Ecs[Dist_Groupe_ECS.Groupe.Index] += Dist_Groupe_ECS.Phi_Sys_2nd_Ecs;
            }



            foreach (var j in m_List_Gr)
            {
                // Turns absolute loads into shares: 300 and 100 out of 400 become 0.75 and 0.25.
                // With no load at all, the surface ratios from Init are used instead.
                if (m_Phi_ds_req_Ecs != 0)
                {
                    a_Rat_Bes_Gr_Ecs[j] /= m_Phi_ds_req_Ecs;
                }
                else
                {
                    a_Rat_Bes_Gr_Ecs[j] = a_Rat_Surf_Gr_Ecs[j];
                }
            }
        }
    }
}
