/*
 * Opens the current operator's cash movement for the day. On load, the form fills in the opening
 * amount, reads and shows the day's date, and, when biometric login is configured, locks the
 * manual operator fields. Confirma runs optional biometrics, then Valida, then a user
 * authorization check, and only then builds a PDV_MOV_DIARIO_OPERADOR record for
 * MovimentoCaixa.AbrirMovimentoOperador. On success it sets the shared register state to MovAberto
 * and closes. The date in lblDataDia is both the date stored in the record and the date
 * ValidaDiaAberto searches for, so it must be valid before confirming.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using PDVNFCe.Basicos;
using PDVNFCe.PersistenciaDB;
using PDVNFCe.Objetos;
using PDVNFCe.ClassesBD;
using PDVNFCe.ECNFs;

namespace PDVNFCe.Forms
{
    public partial class frmAbrirMovOperador : frmModelo
    {
        /// <summary>
        /// Shared user data object, used for the operator name lookup, the authorization check, the
        /// user existence checks and the password lookup.
        /// </summary>
        Usuario objUsu = new Usuario(PDVNFCe.Objetos.clsObjetos.CN);

        public frmAbrirMovOperador()
        {
            InitializeComponent();

            PDVNFCe.Basicos.clsFuncoes.ControlParent(this.picPrincipal, this.lblDataDia);

            // Resets the operator code to "000000" and empties the name and password, which
            // overrides designer text such as the "123456" password.
            Limpar();
        }

        #region -> Events

        private void frmAbrirMovOperador_Load(object sender, EventArgs e)
        {
            // Runs before the date check; when a fixed fund value is configured, the amount field
            // becomes read-only here.
            BuscarValorAbertura();

            string strData = clsFuncoes.GetData();
            
            // Verifica se a string é uma data valida.
            if(strData.IsDate())
            {
                this.lblDataDia.Text = strData.FormatarData("dd/MM/yyyy");
                clsFuncoes.LogSistema("Abre movimento operador - data do dia: " + lblDataDia.Text, false,false);               
            }
            else
            {
                clsFuncoes.Critica("Data do dia não pode ser capturada.");
                this.Dispose();
                this.Close();
            }

            // With biometrics, the operator is identified later in Confirma through
            // ValidaBiometria, so these fields cannot be typed into.
            if (clsParametros.VALIDAR_USUARIO_POR_BIOMETRIA)
            {
                lblNmOperador.Enabled = false;
                txtCdOperador.Enabled = false;
                txtSenha.Enabled = false;
            }
            this.txtCdOperador.Focus();
        }

        private void txtCdOperador_Enter(object sender, EventArgs e)
        {
            this.txtCdOperador.SelectAll();
        }

        private void txtCdOperador_Leave(object sender, EventArgs e)
        {
            this.lblNmOperador.Text = string.Empty;

            // A code that converts to zero, including the default "000000", opens the user search
            // with the form disabled. The first returned row supplies the code and name; an empty
            // result resets the field and keeps focus there.
            if (this.txtCdOperador.Text.ToLong() == 0)
            {
                this.Enabled = false;
                Objetos.clsPesquisas pesq = new Objetos.clsPesquisas(this);
                pesq.Usuarios();
                this.Enabled = true;

                if (Objetos.clsObjetos.lstRetorno.Count > 0)
                {
                    txtCdOperador.Text = Objetos.clsObjetos.lstRetorno[0].Retorno1;
                    lblNmOperador.Text = Objetos.clsObjetos.lstRetorno[0].Retorno2;
                }
                else
                {
                    this.txtCdOperador.Text = "000000";
                    this.txtCdOperador.Focus();
                    return;
                }
            }

            // Pads the code to six digits, so "42" becomes "000042", then looks up the name. An
            // empty name means the code is unknown, so the field is reset.
            this.txtCdOperador.Text = this.txtCdOperador.Text.ToLong().Formatar("000000");
            this.lblNmOperador.Text = this.objUsu.GetNomeOperador(this.txtCdOperador.Text.ToLong(), 1);

            if (this.lblNmOperador.Text.Trim() == "")
            {
                this.txtCdOperador.Text = "000000";
                this.txtCdOperador.Focus();
            }
        }

        private void txtCdOperador_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The code field accepts digits only, with neither comma nor period allowed.
            clsFuncoes.SoNumeros(e, PDVNFCe.Objetos.enumVirgulaPonto.Nenhum);
        }

        private void txtSenha_Enter(object sender, EventArgs e)
        {
            this.txtSenha.SelectAll();
        }

        private void txtValor_Enter(object sender, EventArgs e)
        {
            this.txtValor.SelectAll();
        }

        private void txtValor_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Unlike the code field, the amount is filtered with the ConvertePontoVirgula mode of
            // SoNumeros.
            clsFuncoes.SoNumeros(e, PDVNFCe.Objetos.enumVirgulaPonto.ConvertePontoVirgula);
        }

        private void txtValor_Leave(object sender, EventArgs e)
        {
            // Any non-numeric text falls back to zero before the value is redisplayed with two
            // decimals (N2).
            if(!this.txtValor.Text.IsNumeric())
               this.txtValor.Text = "0,00";

            this.txtValor.Text = this.txtValor.Text.ToDouble().Formatar("N2");
        }

        #endregion

        #region -> Metodos

        private void Limpar()
        {
            txtCdOperador.Text = "000000";
            lblNmOperador.Text = string.Empty;
            txtSenha.Text = string.Empty;
        }

        public override void Confirma()
        {
            try
            {
                // Biometric identification fills in the code, name and password from the user
                // record, so Valida then checks them like typed input. If biometrics fails or is
                // cancelled, Confirma stops.
                if (clsParametros.VALIDAR_USUARIO_POR_BIOMETRIA)
                {
                    if (!ValidaBiometria())
                    {
                        return;
                    }
                }

                if (!Valida())
                    return;

                // The form is disabled while authorization runs and re-enabled on both outcomes.
                // Permission to authorize is the inverse of
                // NAO_PERMITE_AUTORIZACAO_ABERTURA_CAIXA.
                this.Enabled = false;
                if (!this.objUsu.AutorizacaoUsuarios(this.txtCdOperador.Text.ToLong(), PDVNFCe.Objetos.enumOutrosProcedimentos.AbrirCaixaPdv, !PDVNFCe.Objetos.clsParametros.NAO_PERMITE_AUTORIZACAO_ABERTURA_CAIXA, false, true))
                {
                    this.Enabled = true;
                    return;
                }
                this.Enabled = true;
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;

                //Monta dados do movimento do operador...
                PDV_MOV_DIARIO_OPERADOR pDados = new PDV_MOV_DIARIO_OPERADOR();
                MovimentoCaixa objMovCx = new MovimentoCaixa(clsObjetos.CN);

                pDados.cd_emp   = clsObjetos.intCdEmp;
                pDados.cd_filial = clsObjetos.intCdFilial;

                pDados.cd_cx = clsObjetos.intNrCaixa;

                pDados.cd_oper  = this.txtCdOperador.Text.ToLong();
                // Uses the same label date that ValidaDiaAberto checked, so the movement is
                // recorded for the day whose opening was confirmed.
                pDados.dt_mov   = this.lblDataDia.Text.ToDate();
                pDados.st_mov   = PDVNFCe.Objetos.enumStsMovOperador.StsMovimentoAberto;
                pDados.vl_abert = this.txtValor.Text.ToDouble();
                pDados.flag_consolidado = (int)PDVNFCe.Objetos.enumFlagConsolidado.Pendente;

                objMovCx.DadosMovOperador = pDados;
                // A failure is thrown so the catch restores the cursor and reports it; the form
                // stays open for another try.
                if (!objMovCx.AbrirMovimentoOperador())
                {
                    throw new Exception("Falha ao abrir o movimento do operador.");
                }
                    
                clsFuncoes.LogSistema("Abertura movimento operador dia: " + lblDataDia.Text + "\n Operador : " + txtCdOperador.Text + "-" + lblNmOperador.Text, false,false);
                
                // The shared register state changes only after the movement was opened and logged.
                PDVNFCe.Objetos.clsObjetos.eStCaixa = enumStCaixa.MovAberto;
                this.Cursor = System.Windows.Forms.Cursors.Default;
                this.Close();
            }
            catch (Exception err)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                Basicos.clsFuncoes.Critica(err.Message,err);
            }

        }

        /// <summary>
        /// Checks run in order and the first failure stops: printer active, day opened, operator
        /// non-zero, password non-blank, user exists, password matches, then an amount check. The
        /// password comparison uppercases both sides, so case is ignored. The amount check asks
        /// only above 10000, so 10000,00 passes silently while 10000,01 asks for confirmation.
        /// </summary>
        private bool Valida()
        {
             MovimentoCaixa MovCx = new MovimentoCaixa(clsObjetos.CN);
             DataSet DsRet = new DataSet();

            if (!ECNFs.clsImpSoftwareBasico.VerificaImpressoraAtiva())
            {
                return false;
            }
            else if (!ValidaDiaAberto())
            {
                // The date in the warning comes from the static MovimentoCaixa.sDtMovimento, not
                // from the label.
                clsFuncoes.Advertencia(new String(' ', 16) + "Abertura do dia não realizada!\n" + new String(' ', 13)+ "Este movimento encontra-se Aberto.\nPor favor realizado o fechamento do dia:" + (MovimentoCaixa.sDtMovimento.ToDate()).FormatarData("dd/MM/yyyy") + ".");
                                    
                return false;
            }
            else if (this.txtCdOperador.Text.ToLong() == 0)
            {
                clsFuncoes.Advertencia("Operador não informado!");
                this.txtCdOperador.Focus();
                return false;
            }
            else if (this.txtSenha.Text.Trim() == "")
            {
                clsFuncoes.Advertencia("Senha não informada.");
                this.txtSenha.Focus();
                return false;
            }
            else if (!objUsu.Get(ref DsRet, this.txtCdOperador.Text.ToDouble(), "*"))
            {
                clsFuncoes.Advertencia("Operador não cadastrado!");
                this.txtCdOperador.Focus();
                return false;
            }
            //Valida senha.
            else if (this.txtSenha.Text.ToUpper() != this.objUsu.GetSenhaUsuario(this.txtCdOperador.Text.ToDouble(), "").ToUpper())
            {
                clsFuncoes.Advertencia("Senha não confere!");
                this.txtSenha.Focus();
                return false;
            }
            else
            {
                if (this.txtValor.Text.ToDouble() > 10000)
                {
                    if (clsFuncoes.Pergunta("Valor de abertura ultrapassa os 10 Mil reais. Deseja Continuar?",true) == DialogResult.No)
                    {
                        this.txtValor.Focus();
                        return false;                        
                    }
                }
            } 

           
            return true;
        }

        /// <summary>
        /// Looks in pdv_mov_cx for a day-opening row for this company, branch, register and label
        /// date. tp_mov is compared with the enum's hash code, which for an enum is its underlying
        /// value. Returns true only when getReg finds a row.
        /// </summary>
        private bool ValidaDiaAberto()
        {
            Objetos.clsConsulta objCons = new Objetos.clsConsulta();
            objCons.strCampos = "cd_emp";
            objCons.strTabelas = "pdv_mov_cx";
            objCons.strCriterio = " cd_emp = " + PDVNFCe.Objetos.clsObjetos.intCdEmp.ToString();
            objCons.strCriterio = objCons.strCriterio + " AND cd_filial = " + PDVNFCe.Objetos.clsObjetos.intCdFilial.ToString();
            objCons.strCriterio = objCons.strCriterio + " AND cd_cx = " + PDVNFCe.Objetos.clsObjetos.intNrCaixa.ToString();
            objCons.strCriterio = objCons.strCriterio + " AND tp_mov = " + PDVNFCe.Objetos.enumTpMovimentacaoCaixa.TpMovAberturaDoDia.GetHashCode().ToString();
            objCons.strCriterio = objCons.strCriterio + " AND dt_mov = " + this.lblDataDia.Text.PreparaData();
            if (!PDVNFCe.Objetos.clsObjetos.CN.getReg(ref objCons.dsRet, objCons.strTabelas, objCons.strCampos, objCons.strCriterio, "", 0)) return false;
            else return true;
        }

        /// <summary>
        /// Shows FrmBiometria modally. On confirmation, it loads the user by CdUsu and fills in the
        /// fields, including the decrypted stored password, so Valida's comparison succeeds. It
        /// then locks the fields and moves focus to the amount. Cancelling closes the form and
        /// returns false, and an exception shows a warning and also returns false.
        /// </summary>
        private bool ValidaBiometria()
        {
            bool bRetorno = false;

            try
            {
                FrmBiometria frm = new FrmBiometria();
                frm.ShowDialog(this);

                if (frm.Confirmou)
                {
                    MovimentoCaixa MovCx = new MovimentoCaixa(clsObjetos.CN);
                    DataSet DsRet = new DataSet();
               
                    if (!objUsu.Get(ref DsRet, frm.CdUsu.ToDouble(), "*"))
                    {
                        clsFuncoes.Advertencia("Operador não cadastrado!");
                        this.Dispose();
                        this.Close();
                        bRetorno = false;
                    }
                    else
                    {
                        txtCdOperador.Text = DsRet.Tables[0].Rows[0]["cd_usu"].ToString();
                        lblNmOperador.Text = DsRet.Tables[0].Rows[0]["nm_usu"].ToString();
                        txtSenha.Text = clsFuncoes.DeCrypt(DsRet.Tables[0].Rows[0]["senha"].ToString());

                        lblNmOperador.Enabled = false;
                        txtCdOperador.Enabled = false;
                        txtSenha.Enabled = false;
                        txtValor.Focus();
                        bRetorno = true;
                    }
                }
                else
                {
                    this.Close();
                    bRetorno = false;                    
                }
            }
            catch(Exception err)
            {
                clsFuncoes.Advertencia("Falha no processo de identificação por biometria.",err);
            }
            return bRetorno;
        }

        private void BuscarValorAbertura()
        {
            string strValorFixo = PDVNFCe.Objetos.clsParametros.VALOR_FIXO_FUNDO_DE_CAIXA;
            double dblValorFixo = strValorFixo.ToDouble();            

            if (strValorFixo != "" && dblValorFixo > 0)
            {
                // Periods are turned into commas before conversion, so a parameter such as "150.5"
                // is read with a comma decimal. A blank or non-positive value leaves an editable
                // "0,00".
                this.txtValor.Text = strValorFixo.Replace(".",",").ToDouble().Formatar("N2");
                this.txtValor.ReadOnly = true;
            }
            else
            {
                this.txtValor.Text = "0,00";
                return;
            }
            this.txtValor.Refresh();
        }
        #endregion
    }
}
