/*
 * Builds the events of a sale (convenio, loyalty, crediario, birthday, tele-delivery and partner)
 * and the per-item prescription events. Most values come from querying the sale row in pdv_vd for
 * the current company and branch through CN. CapturaEventos calls one Obtenha method per event
 * kind and appends to the ListaEventos property, which each call reuses without clearing. An
 * Obtenha method leaves fields null when its event does not apply, and CapturaEventos tests a
 * different field for each kind. CapturaReceitas works apart from this and returns its own list.
 */
using PDVNFCe.Basicos;
using PDVNFCe.ClassesBD;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using static PDVNFCe.Objetos.clsObjetos;

namespace PDVNFCe.BeltaroPromo
{
    public class clsEventos
    {
        /// <summary>
        /// Shared by every CapturaEventos call on the same instance, so a second call appends to
        /// the events of the first.
        /// </summary>
        public List<EventDTO> ListaEventos { get; set; }

        public clsEventos()
        {
            ListaEventos = new List<EventDTO>();
        }

        private static string SqlNumero(string valor)
        {
            return new string((valor ?? "").Where(char.IsDigit).ToArray());
        }

        /// <summary>
        /// Events are appended in a fixed order: convenio, loyalty, crediario, birthday,
        /// tele-delivery, partner. Convenio and tele-delivery always set value, so both are always
        /// added; the other four are added only when their Obtenha method filled the tested field.
        /// </summary>
        public List<EventDTO> CapturaEventos(bool consumidorIdentificado, ClassesBD.PDV_VD dadosVendaAtual)
        {
            EventDTO eventos = new EventDTO();

            // convenios
            eventos = ObtenhaConvenios(dadosVendaAtual);
            if (eventos.value != null)
            {
                ListaEventos.Add(eventos);
                eventos = new EventDTO();
            }

            // fidelidade
            eventos = ObtenhaFidelidade(dadosVendaAtual);
            if (eventos.id != null)
            {
                ListaEventos.Add(eventos);
                eventos = new EventDTO();
            }

            // crediario 
            eventos = ObtenhaCrediario(dadosVendaAtual);
            if (eventos.id != null)
            {
                ListaEventos.Add(eventos);
                eventos = new EventDTO();
            }

            // aniversario 
            if (consumidorIdentificado)
            {
                // Reached only for an identified consumer; otherwise ObtenhaAniversario is not
                // called at all.
                eventos = ObtenhaAniversario(dadosVendaAtual);
                if (eventos.type != null)
                {
                    ListaEventos.Add(eventos);
                    eventos = new EventDTO();
                }
            }

            // teleentrega
            eventos = ObtenhaTeleEntrega(dadosVendaAtual);
            if (eventos.value != null)
            {
                ListaEventos.Add(eventos);
                eventos = new EventDTO();
            }

            //parceiro
            eventos = ObtenhaParceiros(dadosVendaAtual);
            if (eventos.value != null)
            {
                ListaEventos.Add(eventos);
                eventos = new EventDTO();
            }

            return ListaEventos;
        }

        public EventDTO ObtenhaConvenios(PDV_VD dadosVendaAtual)
        {

            EventDTO eventos = new EventDTO();

            StringBuilder SQL = new StringBuilder();
            DataSet ds = new DataSet();


            long cd_conv = dadosVendaAtual.cd_conv;

            // A sale without a convenio still yields an event, with value "0"; a cd_conv of 15
            // gives value "15".
            if (cd_conv == 0)
            {
                eventos.id = "CONVENIO";
                eventos.type = "";
                eventos.value = "0";
            }
            else
            {
                eventos.id = "CONVENIO";
                eventos.type = "";
                eventos.value = dadosVendaAtual.cd_conv.ToString();
            }



            return eventos;
        }

        public EventDTO ObtenhaParceiros(PDV_VD dadosVendaAtual)
        {

            EventDTO eventos = new EventDTO();

            StringBuilder SQL = new StringBuilder();
            DataSet ds = new DataSet();


            // type holds the partner code and value holds the partner description. value stays
            // null when no glb_parceiro row matches, for example when cd_parceiro is 0 and no such
            // partner exists, and CapturaEventos then skips the event.
            eventos.id = "PARCEIRO";
            eventos.type = dadosVendaAtual.cd_parceiro.ToString();

            SQL.Append($"select ds_parceiro from glb_parceiro where cd_parceiro = {eventos.type} and cd_emp = {intCdEmp};");

            if (CN.getReg(ref ds, SQL, 1))
            {
                eventos.type = dadosVendaAtual.cd_parceiro.ToString();
                eventos.value = ds.Tables[0].Rows[0]["ds_parceiro"].ToString();
            }



            return eventos;
        }

        public EventDTO ObtenhaFidelidade(PDV_VD dadosVendaAtual)
        {
            EventDTO evento = new EventDTO();

            StringBuilder SQL = new StringBuilder();
            DataSet ds = new DataSet();

            // The customer is matched by the CPF/CNPJ stored on the sale, not by cd_cli, and LIMIT
            // 1 takes one row when several customers share that number.
            var query = $@"SELECT (SELECT flag_cli_fidel
                                       FROM rc_cli cli
                                       WHERE cli.cgc_cpf = pv.cgc_cpf LIMIT 1) AS flag_cli_fidel
                              FROM pdv_vd pv

                             WHERE pv.cd_vd = {dadosVendaAtual.cd_vd}
                               AND pv.cd_filial = {intCdFilial}
                               AND pv.cd_emp = {intCdEmp}

                             LIMIT 1";


            if (CN.getReg(ref ds, new StringBuilder(query), 1))
            {
                evento.id = "FIDELIDADE";
                evento.type = "";

                // Only the text "1" counts as loyal; a NULL flag becomes an empty string and gives
                // "NAO", as do 0 and a sale with no matching customer.
                if (ds.Tables[0].Rows[0]["flag_cli_fidel"].ToString() != null && ds.Tables[0].Rows[0]["flag_cli_fidel"].ToString() == "1")
                {
                    evento.value = "SIM";
                }
                else
                {
                    evento.value = "NAO";
                }
            }


            return evento;
        }

        public EventDTO ObtenhaCrediario(PDV_VD dadosVendaAtual)
        {
            EventDTO evento = new EventDTO();

            StringBuilder SQL = new StringBuilder();
            DataSet ds = new DataSet();

            SQL.Clear();

            SQL.Append($@"Select flag_cliente_crediario
                                from pdv_vd pv left join rc_cli cli
                                on pv.cd_cli = cli.cd_cli  
                                where pv.cd_vd = {dadosVendaAtual.cd_vd} and pv.cd_filial = {intCdFilial} and pv.cd_emp = {intCdEmp}");



            if (CN.getReg(ref ds, SQL, 1))
            {
                // The event is filled only when the customer's crediario flag is "1"; otherwise id
                // stays null and CapturaEventos leaves the event out.
                if (ds.Tables[0].Rows[0]["flag_cliente_crediario"].ToString() != null && ds.Tables[0].Rows[0]["flag_cliente_crediario"].ToString() == "1")
                {
                    evento.id = "CREDIARIO";
                    evento.type = "";

                    if (ds.Tables[0].Rows[0]["flag_cliente_crediario"].ToString() != null && ds.Tables[0].Rows[0]["flag_cliente_crediario"].ToString() == "1")
                    {
                        evento.value = "SIM";
                    }
                    else
                        evento.value = "NAO";

                }

            }

            return evento;
        }

        public EventDTO ObtenhaTeleEntrega(PDV_VD dadosVendaAtual)
        {
            EventDTO evento = new EventDTO();

            StringBuilder SQL = new StringBuilder();
            DataSet ds = new DataSet();

            evento.id = "TELEENTREGA";
            evento.type = "";

            // Gives SIM only when the sale's budget origin is TeleVendas; every other origin gives
            // NAO.
            if (dadosVendaAtual.orig_orc == enumTpOrc.TeleVendas)
                evento.value = "SIM";
            else
                evento.value = "NAO";

            return evento;
        }

        /// <summary>
        /// Returns a new list on each call, with one RECEITA event per item whose est_prod row has
        /// flag_requer_receit equal to "1". Items without a matching product, or with any other
        /// flag, add nothing, and an empty item list gives an empty list.
        /// </summary>
        public List<EventDTO> CapturaReceitas(List<ItemDTO> produtos)
        {
            EventDTO evento = new EventDTO();
            List<EventDTO> listaEventosReceitas = new List<EventDTO>();

            StringBuilder SQL = new StringBuilder();
            DataSet ds = new DataSet();
            string cd_prod = "0";

            foreach (ItemDTO item in produtos)
            {
                SQL = new StringBuilder();

                // The product code is item.codeSmall reduced to digits, and the same codeSmall is
                // stored as seqItem on the event.
                SQL.Append($"SELECT flag_requer_receit FROM est_prod WHERE cd_emp={intCdEmp} AND cd_prod={SqlNumero(Convert.ToString(item.codeSmall))};");

                cd_prod = "0";


                if (CN.getReg(ref ds, SQL, 1))
                {
                    cd_prod = ds.Tables[0].Rows[0]["flag_requer_receit"].ToString();
                    if (ds.Tables[0].Rows[0]["flag_requer_receit"].ToString() != null && ds.Tables[0].Rows[0]["flag_requer_receit"].ToString() == "1")
                    {
                        EventDTO evento1 = new EventDTO();

                        evento1.id = "RECEITA";
                        evento1.type = "";
                        evento1.seqItem = item.codeSmall;
                        evento1.value = "SIM";

                        listaEventosReceitas.Add(evento1);

                    }

                }

            }



            return listaEventosReceitas;
        }

        public EventDTO ObtenhaAniversario(PDV_VD dadosVendaAtual)
        {
            EventDTO evento = new EventDTO();

            StringBuilder SQL = new StringBuilder();
            DataSet ds = new DataSet();

            SQL.Clear();

            SQL.Append($@"Select cli.dt_nasc AS data_nasc
                                from pdv_vd pv left join rc_cli cli
                                on pv.cd_cli = cli.cd_cli  
                                where pv.cd_vd = {dadosVendaAtual.cd_vd} and pv.cd_filial = {intCdFilial} and pv.cd_emp = {intCdEmp};  
                                  ");



            if (CN.getReg(ref ds, SQL, 1))
            {
                // A NULL birth date becomes an empty string here, so a sale without a customer or
                // without a birth date yields no event.
                if (ds.Tables[0].Rows[0]["data_nasc"].ToString() != "" && ds.Tables[0].Rows[0]["data_nasc"].ToString() != null)
                {
                    evento.id = "ANIVERSARIO";
                    string dt_nascimento = ds.Tables[0].Rows[0]["data_nasc"].ToString();
                    evento.type = "";
                    // Takes the two characters that start at index 3, so a date text such as
                    // "25/12/1990" gives "12". The text must be at least five characters long, or
                    // Substring throws.
                    evento.value = dt_nascimento.Substring(3, 2);

                }

            }

            return evento;
        }
    }
}
