/*
 * Reports each authorized medicine of a PBM operation one at a time, then starts the interactive
 * Vidalink sale with the authorization number, the count of reported items and the receipt, date,
 * time and operator data. The item count is kept in the shared field _iMedicamento, so every item
 * report must come before the start call. A non-zero result from any item report stops the process
 * before the start call is made.
 */
using System;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using ZXing;
using PDVNFCe.GiftCard;
using PDVNFCe.RecargaCel;

namespace PDVNFCe.TEF
{
    public partial class CliSitefAPI : iTEF, IDisposable, PDVNFCe.RecargaCel.iRecargaCelular, PDVNFCe.GiftCard.IGiftCard
    {
        /// <summary>
        /// Returns false only when an item report fails. Otherwise it returns true once the start
        /// call has been made, and that call's return code is left in _intRetTEF for the caller.
        /// </summary>
        private bool _ConfirmaProdutosPBM(ref clsOperTEF objOperTEF)
        {

            try
            {
                int siQtdeAutorizada = 1;
                int siQtdeAutTotal = 0;
                // Each value is converted to ASCII bytes with a trailing NUL, so it reaches the
                // calls below as a zero-terminated string.
                byte[] byCodigoAutorizacaoPBM = System.Text.Encoding.ASCII.GetBytes(objOperTEF.RespAutPBM.sNrAutorizacaoPBM + "\0");

                byte[] byQtdeAutorizada = System.Text.Encoding.ASCII.GetBytes(siQtdeAutorizada.ToString() + "\0");
                byte[] byValorVenda = System.Text.Encoding.ASCII.GetBytes(objOperTEF.dblValorPgto.Formatar("N2") + "\0");
                byte[] byDataVenda = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sDataVenda + "\0");
                byte[] byHoraVenda = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sHoraVenda + "\0");
                byte[] byNrCupom = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sNrCupom + "\0");
                byte[] byOperador = System.Text.Encoding.ASCII.GetBytes(objOperTEF.sOperador + "\0");
                // Reset so that item numbering starts at 1 on every confirmation.
                _iMedicamento = 0;

                foreach (clsRespTEF.clsRespAutPBM.clsMedicamentosPBM objItem in objOperTEF.RespAutPBM.ProdsPBM)
                {
                    // Items with no authorized quantity are skipped and get no index. For
                    // quantities 2, 0 and 3, the items are numbered 1 and 2, and the start call
                    // receives 2.
                    if (objItem.intQtdeAutorizada > 0)
                    {
                        _iMedicamento++;
                        siQtdeAutTotal = objItem.intQtdeAutorizada;

                        byte[] byCodigoMedicamento = System.Text.Encoding.ASCII.GetBytes(objItem.sCodigoMedicamento + "\0");
                        byte[] byQtdeAut = System.Text.Encoding.ASCII.GetBytes(objItem.intQtdeAutorizada.ToString() + "\0");
                        byte[] byVlVenda = System.Text.Encoding.ASCII.GetBytes(objItem.dblVlUnitVendaConsumidorComReembolso.ToString() + "\0");

                        // Passes the sequence number, medicine code, authorized quantity and unit
                        // value with refund. The return code is stored in _intRetTEF.
                        this._intRetTEF = InformaProdutoVendaVidalink(_iMedicamento, byCodigoMedicamento, siQtdeAutTotal, byVlVenda);

                        if (_intRetTEF != 0)
                        {
                            return false;
                        }
                    }

                }

                // Runs only after every authorized item has been reported, because it receives the
                // final item count.
                this._intRetTEF = IniciaFuncaoSiTefInterativoVendaVidalink(byCodigoAutorizacaoPBM,
                                                                          _iMedicamento,
                                                                          byNrCupom,
                                                                          byDataVenda,
                                                                          byHoraVenda,
                                                                          byOperador);

                return true;



            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


    }
}
