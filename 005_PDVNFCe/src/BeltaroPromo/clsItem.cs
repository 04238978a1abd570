/*
 * Records and reads per-sale data for the point-based promotion on the shop database, always
 * scoped to the current company and branch held in clsObjetos. Write methods build SQL text in a
 * StringBuilder and hand it to clsObjetos.CN.ExecutaSQL, returning its boolean result, while read
 * methods fill a DataSet through CN.getReg and fall back to fixed defaults when nothing comes
 * back. Item point rows for a sale can be cleared with DeletePdv_vd_it_beltaro_promo before being
 * written again by either InsertPdvVdItBeltaroPromo overload. Text values are embedded through
 * TextoSql, while numeric ids are formatted in directly.
 */
using PDVNFCe.ClassesBD;
using PDVNFCe.PersistenciaDB.Produtos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using PDVNFCe.Objetos;
using PDVNFCe.Basicos;
using System.Windows.Forms;

namespace PDVNFCe.BeltaroPromo
{
    public class clsItem
    {
        /// <summary>
        /// Wraps a value in single quotes and doubles any embedded quote so it reads as one SQL
        /// string literal; null becomes an empty literal, so a name like O'Neil turns into
        /// 'O''Neil'.
        /// </summary>
        private static string TextoSql(string valor)
        {
            return "'" + (valor ?? "").Replace("'", "''") + "'";
        }

        public bool DeletePdv_vd_it_beltaro_promo(long cd_vd)
        {
            StringBuilder strSql = new StringBuilder();
            // Removes every promotion item row of the sale for this company and branch, so a later
            // insert for the same sale starts from an empty set.
            strSql.Append(string.Format("DELETE FROM pdv_vd_it_beltaro_promo WHERE cd_vd = {0} and " +
                " cd_emp = {1} and " +
                " cd_filial  = {2};", cd_vd, clsObjetos.intCdEmp, clsObjetos.intCdFilial));
            return clsObjetos.CN.ExecutaSQL(strSql);
        }

        /// <summary>
        /// Appends one INSERT per item and sends the whole batch in a single ExecutaSQL call, so
        /// all items of the sale go through one execution.
        /// </summary>
        public bool InsertPdvVdItBeltaroPromo(List<ItemDTO> listaItem, int flagTpPonto, bool trocaPontos,
            string nr_cartao_sem_prefixo, long cd_vd, long cd_ctr_glb_tp_fidel_linxpromo)
        {
            StringBuilder strSql = new StringBuilder();

            foreach (var item in listaItem)
            {
                // The two branches differ only in which point field wins: when trading points,
                // usedPoints is taken if positive, else points; otherwise points is taken if
                // positive, else usedPoints. With usedPoints 0 and points 12.5, both branches
                // store 12.5. The comma-to-dot replace turns a comma-decimal text such as 12,5
                // into 12.5 so SQL reads it as a number.
                if (trocaPontos)
                {
                    strSql.Append(string.Format(@"INSERT INTO pdv_vd_it_beltaro_promo
                                (cd_emp, cd_filial, cd_vd, nr_cartao, cd_it, cd_prod, qt_it, pontos_unit, flag_tp_pontos, cd_ctr_glb_tp_fidel_linxpromo)
                                VALUES({0}, {1}, {2}, {3}, {4}, {5}, '{6}', {7}, {8}, {9});
                                ", clsObjetos.intCdEmp, clsObjetos.intCdFilial, cd_vd, TextoSql(nr_cartao_sem_prefixo),
                                item.cd_it, item.codeSmall, item.qty,
                                item.usedPoints > 0 ? item.usedPoints.ToString().Replace(",", ".") : item.points.ToString().Replace(",", "."),
                                flagTpPonto, cd_ctr_glb_tp_fidel_linxpromo));
                }
                else
                {
                    strSql.Append(string.Format(@"INSERT INTO pdv_vd_it_beltaro_promo
                                (cd_emp, cd_filial, cd_vd, nr_cartao, cd_it, cd_prod, qt_it, pontos_unit, flag_tp_pontos, cd_ctr_glb_tp_fidel_linxpromo)
                                VALUES({0}, {1}, {2}, {3}, {4}, {5}, '{6}', {7}, {8}, {9});
                                ", clsObjetos.intCdEmp, clsObjetos.intCdFilial, cd_vd, TextoSql(nr_cartao_sem_prefixo),
                                item.cd_it, item.codeSmall, item.qty,
                                item.points > 0 ? item.points.ToString().Replace(",", ".") : item.usedPoints.ToString().Replace(",", "."),
                                flagTpPonto, cd_ctr_glb_tp_fidel_linxpromo));
                }
            }

            return clsObjetos.CN.ExecutaSQL(strSql);
        }

        /// <summary>
        /// Takes the sale number and loyalty type control from the current sale object and always
        /// stores item.points, with no fallback to usedPoints.
        /// </summary>
        public bool InsertPdvVdItBeltaroPromo(List<ItemDTO> listaItem, int flagTpPonto, PDV_VD dadosVendaAtual, string nr_cartao_sem_prefixo)
        {
            StringBuilder strSql = new StringBuilder();

            foreach (var item in listaItem)
            {
                // The quantity is placed inside quotes, while the points value is written unquoted
                // after its decimal comma becomes a dot.
                strSql.Append(string.Format(@"INSERT INTO pdv_vd_it_beltaro_promo
                                (cd_emp, cd_filial, cd_vd, nr_cartao, cd_it, cd_prod, qt_it, pontos_unit, flag_tp_pontos, cd_ctr_glb_tp_fidel_linxpromo)
                                VALUES({0}, {1}, {2}, {3}, {4}, {5}, '{6}', {7}, {8}, {9});
                                ", clsObjetos.intCdEmp, clsObjetos.intCdFilial, dadosVendaAtual.cd_vd, TextoSql(nr_cartao_sem_prefixo),
                                item.cd_it, item.codeSmall, item.qty,item.points.ToString().Replace(",", "."),
                                flagTpPonto, dadosVendaAtual.cd_ctr_glb_tp_fidel_linxpromo));
            }

            return clsObjetos.CN.ExecutaSQL(strSql);
        }

        public bool ItemUsaCatalogo(string cd_it, bool usaCatalogo, long cd_vd)
        {
            StringBuilder strSql = new StringBuilder();
            // The flag is written as the digit 1 or 0 into flag_usa_catalogo_linxpromo.
            string catalogo = usaCatalogo ? "1" : "0";

            // Only the single item whose cd_it matches, passed as a quoted text literal, is
            // updated within the sale.
            strSql.Append(string.Format(@"UPDATE pdv_vd_it SET flag_usa_catalogo_linxpromo={0} WHERE cd_emp= {1} AND cd_filial=  {2} AND cd_vd= {3} AND cd_it= {4};", catalogo,
                   clsObjetos.intCdEmp, clsObjetos.intCdFilial, cd_vd, TextoSql(cd_it)));

            return clsObjetos.CN.ExecutaSQL(strSql);
        }

        public bool NenhumItemUsaCatalogo(long cd_vd)
        {
            StringBuilder strSql = new StringBuilder();

            // Sets the catalogue flag to 0 for every item of the sale at once, with no item
            // filter.
            strSql.Append(string.Format(@"UPDATE pdv_vd_it SET flag_usa_catalogo_linxpromo={0} WHERE cd_emp= {1} AND cd_filial=  {2} AND cd_vd= {3}", 0,
                   clsObjetos.intCdEmp, clsObjetos.intCdFilial, cd_vd));

            return clsObjetos.CN.ExecutaSQL(strSql);
        }

        /// <summary>
        /// Returns the stock quantity as text from the first row found for the product; when the
        /// query fails or yields no rows the loop never returns and the method gives back "00". For
        /// example, a qt_est of 3 is returned as "3".
        /// </summary>
        public string SelectEstoque(string cdProd)
        {
            DataSet ds = new DataSet();
            StringBuilder strSql = new StringBuilder();

            strSql.Append(string.Format(@"SELECT qt_est FROM est_prod_cpl where cd_emp = {0} AND cd_filial = {1} AND cd_prod  = {2}",
                clsObjetos.intCdEmp, clsObjetos.intCdFilial, TextoSql(cdProd)));
            if (clsObjetos.CN.getReg(ref ds, strSql, 1))
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // The stored value is converted to double and then to an integer, so the
                    // returned text carries no decimal part.
                    var estoque = row["qt_est"].ToDouble().ToInt32();
                    return estoque.ToString();
                }
            }
            return "00";
        }

        /// <summary>
        /// Returns the lot code only when the product is flagged as pre-expired, otherwise an empty
        /// string.
        /// </summary>
        public string LotePreVencido(string cdProd)
        {
            var ds = new DataSet();
            var dbProduto = new PDVNFCe.PersistenciaDB.Produtos.Produto(clsObjetos.CN);
            if (dbProduto.BuscaProduto(ref ds, cdProd, false, 0d))
            {
                // Only the first row of the product lookup is examined; a flag value other than 1
                // leaves the method returning "".
                if (ds.Tables[0].Rows[0]["flag_pre_vencidos"].ToInt32() == 1)
                {
                    return ds.Tables[0].Rows[0]["cd_lote"].ToString();
                }
            }
            else
            {
                // A failed lookup shows an error message to the operator and the method still
                // returns an empty string.
                clsFuncoes.Critica("Não foi possível capturar o lote do prévencido, realize um diagnóstico de produto!");
            }

            return "";
        }

        public double ObtemVencimentoLote(string cd_lote = "0")
        {
            StringBuilder sql = new StringBuilder();
            DataSet ds = new DataSet();

            // A null or empty lot code is replaced with "0" before being quoted into the query.
            cd_lote = string.IsNullOrEmpty(cd_lote) ? "0" : cd_lote;
            sql.Append("SELECT dt_valid FROM public.est_prod_cpl_lote");
            sql.Append(" WHERE cd_emp = " + clsObjetos.intCdEmp);
            sql.Append(" AND cd_filial = " + clsObjetos.intCdFilial);
            sql.Append(" AND cd_lote = " + TextoSql(cd_lote));

            // Returns 0 when the lot is not found, otherwise the dt_valid column of the first row
            // converted to double.
            if (!clsObjetos.CN.getReg(ref ds, sql, 1))
                return 0;

            return ds.Tables[0].Rows[0]["dt_valid"].ToDouble();
        }

        /// <summary>
        /// Builds a six-entry map of the product's merchandising tree from a single joined row,
        /// filtered by company only and not by branch; when no row comes back the returned
        /// dictionary is empty.
        /// </summary>
        public Dictionary<string, string> GetArvoreProduto(string idProduto)
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            StringBuilder query = new StringBuilder();

            query.Append(string.Format(@"select  eamf.ds_arv_merc_familia, 
                            eaml.ds_arv_merc_linha, 
                            eamc.ds_arv_merc_categ, 
                            eamcs.ds_arv_merc_categ_sub,                            
                            eamc.ds_arv_merc_depto, 
                            em.ds_mc                            
                            from est_prod_est_arv_mercadologica epeam 
                            left join est_arv_merc_familia eamf on epeam.cd_arv_merc_familia = eamf.cd_arv_merc_familia 
                            left join est_arv_merc_linha eaml on epeam.cd_arv_merc_linha = eaml.cd_arv_merc_linha 
                            left join est_arv_merc_categoria eamc on eamc.cd_arv_merc_categ = epeam.cd_arv_merc_categ 
                            left join est_mc em on epeam.cd_mc = em.cd_mc                             
                            left join est_arv_merc_categoria_sub eamcs                             
                            on eamcs.cd_arv_merc_categ_sub = epeam.cd_arv_merc_categ_sub       
                            where epeam.cd_emp = {0} and epeam.cd_prod = {1}", clsObjetos.intCdEmp, TextoSql(idProduto)));


            DataSet ds = new DataSet();
            if (clsObjetos.CN.getReg(ref ds, query, 1))
            {
                // Each description falls back to "NÃO DEFINIDO" when the column is null or empty,
                // so callers always get text for all six keys once a row exists.
                string brand = !string.IsNullOrEmpty(ds.Tables[0].Rows[0]["ds_mc"].ToString()) ?
                    ds.Tables[0].Rows[0]["ds_mc"].ToString() : "NÃO DEFINIDO";

                string level2 = !string.IsNullOrEmpty(ds.Tables[0].Rows[0]["ds_arv_merc_familia"].ToString()) ?
                    ds.Tables[0].Rows[0]["ds_arv_merc_familia"].ToString() : "NÃO DEFINIDO";

                string level3 = !string.IsNullOrEmpty(ds.Tables[0].Rows[0]["ds_arv_merc_linha"].ToString()) ?
                    ds.Tables[0].Rows[0]["ds_arv_merc_linha"].ToString() : "NÃO DEFINIDO";

                string level6 = !string.IsNullOrEmpty(ds.Tables[0].Rows[0]["ds_arv_merc_categ"].ToString()) ?
                   ds.Tables[0].Rows[0]["ds_arv_merc_categ"].ToString() : "NÃO DEFINIDO";

                string level7 = !string.IsNullOrEmpty(ds.Tables[0].Rows[0]["ds_arv_merc_categ_sub"].ToString()) ?
                   ds.Tables[0].Rows[0]["ds_arv_merc_categ_sub"].ToString() : "NÃO DEFINIDO";

                // level1 comes from the department column of the category join, which is why the
                // category table supplies both level6 and level1.
                string level1 = !string.IsNullOrEmpty(ds.Tables[0].Rows[0]["ds_arv_merc_depto"].ToString()) ?
                    ds.Tables[0].Rows[0]["ds_arv_merc_depto"].ToString() : "NÃO DEFINIDO";

                // Keys are added to a fresh dictionary, so each name appears once and Add cannot
                // collide.
                d.Add("brand", brand);
                d.Add("level2", level2);
                d.Add("level3", level3);
                d.Add("level6", level6);
                d.Add("level7", level7);
                d.Add("level1", level1);
            }

            return d;
        }
    }
}
