/*
 * Reads, stores, activates, deletes and prints the vouchers attached to a sale in pdv_vd_vouchers,
 * scoped to the current company and branch. It also reads the card numbers tied to a budget. SQL
 * is built as text, with SqlTexto for quoted values and SqlNumero for codes that arrive as
 * strings. A voucher is inserted per sale and later marked with ativado = 2 by UpdateVoucherAtivo,
 * and getVouchersVenda can filter to rows whose ativado is 0. Single lookups by id go to clsPromo.
 */
using PDVNFCe.Basicos;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using static PDVNFCe.Objetos.clsObjetos;

namespace PDVNFCe.BeltaroPromo
{
    public class clsVoucher
    {
        /// <summary>
        /// Replaced by each get method and returned as is, so the caller holds the same list that
        /// the instance keeps until the next get call.
        /// </summary>
        List<VoucherCupomDTO> listaVoucher { get; set; }

        public clsVoucher()
        {

        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal; "it's"
        /// becomes "it''s", and null becomes empty.
        /// </summary>
        private static string SqlTexto(string valor)
        {
            return (valor ?? "").Replace("'", "''");
        }

        private static string SqlNumero(string valor)
        {
            return new string((valor ?? "").Where(char.IsDigit).ToArray());
        }

        public VoucherCupomDTO ConsultaVoucher(string id)
        {
            clsPromo beltaroPromo = new clsPromo();

            VoucherCupomDTO voucher = beltaroPromo.getVoucherById(id);

            return voucher;
        }

        public List<VoucherCupomDTO> getVouchersVenda(bool onlyVoucherInativos = false, long cd_vd = 0)
        {

            listaVoucher = new List<VoucherCupomDTO>();
            List<VoucherCupomDTO> ListaVouchers = new List<VoucherCupomDTO>();

            StringBuilder SQL = new StringBuilder();
            DataSet ds = new DataSet();

            SQL.Append($"select cd_barcode, qty, type, id FROM public.pdv_vd_vouchers WHERE cd_emp ={intCdEmp} AND cd_filial ={intCdFilial} AND cd_vd= {cd_vd}");

            // With the filter on, only rows still at ativado = 0 come back, so rows set to 2 by
            // UpdateVoucherAtivo are left out.
            if (onlyVoucherInativos) SQL.Append($" AND ativado = 0 ");

            if (CN.getReg(ref ds, SQL, 1))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    VoucherCupomDTO voucher = new VoucherCupomDTO()
                    {
                        barcode = dr["cd_barcode"].ToString(),
                        qty = dr["qty"].ToString(),
                        type = dr["type"].ToString(),
                        id = dr["id"].ToString()
                    };

                    listaVoucher.Add(voucher);
                }
            }

            return listaVoucher;
        }

        public List<VoucherCupomDTO> getVouchersOrcamento(string cd_orc)
        {

            listaVoucher = new List<VoucherCupomDTO>();
            List<VoucherCupomDTO> ListaVouchers = new List<VoucherCupomDTO>();

            StringBuilder SQL = new StringBuilder();
            DataSet ds = new DataSet();

            SQL.Append($"SELECT nr_cartao_beltaro_promo FROM est_orc_beltaro_promo WHERE cd_emp= {intCdEmp} AND cd_filial={intCdFilial} AND cd_orc= {SqlNumero(cd_orc)}");

            if (CN.getReg(ref ds, SQL, 1))
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    VoucherCupomDTO voucher = new VoucherCupomDTO();

                    // Only barcode is filled, from the card number column; qty, type and id stay
                    // unset.
                    voucher.barcode = dr["nr_cartao_beltaro_promo"].ToString();

                    listaVoucher.Add(voucher);
                }
            }

            return listaVoucher;
        }

        public bool InsertVoucher(VoucherCupomDTO voucher, long cd_vd)
        {
            StringBuilder SQL = new StringBuilder();

            // qty is always written as 1, and ativado is not listed, so its value is left to the
            // table's default.
            SQL.Append($@"INSERT INTO pdv_vd_vouchers 
                            (cd_emp, cd_filial, cd_vd, cd_barcode, qty, id, type)
                            VALUES( {intCdEmp}, {intCdFilial}, {cd_vd}, '{SqlTexto(voucher.barcode)}', 1, '{SqlTexto(voucher.id)}', '{SqlTexto(voucher.type)}');");

            if (CN.ExecutaSQL(SQL))
                return true;
            return false;
        }

        /// <summary>
        /// Sets ativado to 2 on every row of this sale with that barcode. A failed statement
        /// returns false, and an exception is logged and also returns false.
        /// </summary>
        public bool UpdateVoucherAtivo(string barcode_voucher, long cd_vd)
        {
            try
            {
                StringBuilder SQL = new StringBuilder($@"update pdv_vd_vouchers set ativado = 2 
            WHERE cd_emp= {intCdEmp} AND cd_filial={intCdFilial} AND cd_vd= {cd_vd} AND cd_barcode='{SqlTexto(barcode_voucher)}';");

                if (CN.ExecutaSQL(SQL))
                    return true;
                return false;
            }
            catch (Exception er)
            {
                clsFuncoes.LogSistema("Erro na rotina UpdateVoucherAtivo da classe clsVoucher. " + er.Message);
                return false;
            }
           
        }

        /// <summary>
        /// Removes every row of this sale with that barcode, so duplicate inserts of one voucher
        /// are deleted together.
        /// </summary>
        public bool DeleteVoucher(string barcode, long cd_vd)
        {
            StringBuilder SQL = new StringBuilder();

            SQL.Append($"DELETE FROM pdv_vd_vouchers WHERE cd_emp= {intCdEmp} AND cd_filial={intCdFilial} AND cd_vd= {cd_vd} AND cd_barcode='{SqlTexto(barcode)}';");

            if (CN.ExecutaSQL(SQL))
                return true;
            return false;
        }

        /// <summary>
        /// Deletes the rows of sale cd_vd in the current company and branch.
        /// </summary>
        public bool DeleteVouchersVenda(string cd_vd)
        {
            StringBuilder SQL = new StringBuilder();

            // The sale code arrives as text and is reduced to digits, so "1.234" becomes 1234.
            SQL.Append($"DELETE FROM pdv_vd_vouchers WHERE cd_emp= {intCdEmp} AND cd_filial={intCdFilial} AND cd_vd= " + SqlNumero(cd_vd) + ";");

            if (CN.ExecutaSQL(SQL))
                return true;
            return false;
        }

        public bool ImprimirVoucher(List<VoucherCupomDTO> ListaVouchers)
        {
            clsImpressoes im = new clsImpressoes();

            return im.ImpressaoVoucher(ListaVouchers);
        }
    }
}
