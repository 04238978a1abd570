using System;
using System.Data;
using Nitgen.Dll;
using PDVNFCe.Basicos;
using PDVNFCe.Objetos;
using PDVNFCe.PersistenciaDB;

namespace PDVNFCe.Forms
{
    /// <summary>
    /// Identifica o usuário pela digital (leitor Nitgen): lê o dedo e compara com as digitais
    /// cadastradas. Sem leitor ou sem digital que confira, avisa e o operador segue pela senha.
    /// </summary>
    public partial class FrmBiometria : frmModelo
    {
        public bool Confirmou { get; private set; }
        public long CdUsu { get; private set; }

        public FrmBiometria()
        {
            InitializeComponent();
        }

        private void FrmBiometria_Load(object sender, EventArgs e)
        {
            lblMsg.Text = "Posicione o dedo no leitor e tecle F2.";
        }

        public override void Confirma()
        {
            Biometria objBio = new Biometria();
            string strDigital = objBio.Cadastrar();

            // These constants are error messages returned instead of a fingerprint. The form
            // closes with Confirmou false and the operator is sent to the password.
            if (strDigital == Biometria.IniciarLeitor || strDigital == Biometria.Leitura || strDigital == Biometria.FecharLeitor)
            {
                clsFuncoes.Advertencia(strDigital + "\nInforme a senha.");
                Close();
                return;
            }

            DataSet ds = new DataSet();
            // With no fingerprint registered the form also closes unconfirmed.
            if (!new Usuario(clsObjetos.CN).GetUsuarioFilialDigital(ref ds))
            {
                clsFuncoes.Advertencia("Nenhuma digital cadastrada.\nInforme a senha.");
                Close();
                return;
            }

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // The first matching row wins, so row order decides if one fingerprint matches
                // more than one user.
                if (objBio.Comparar(strDigital, dr["biometria"].ToString()))
                {
                    CdUsu = dr["codigoPessoa"].ToLong();
                    Confirmou = true;
                    Close();
                    return;
                }
            }

            // With no match the form stays open, so F2 can read the finger again.
            lblMsg.Text = Biometria.DigitalNaoConfere;
        }
    }
}
