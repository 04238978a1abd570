namespace PDVNFCe.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("PDVNFCe.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        internal static System.Drawing.Bitmap aguardando {
            get {
                object obj = ResourceManager.GetObject("aguardando", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap atencao {
            get {
                object obj = ResourceManager.GetObject("atencao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap confirmedpbm {
            get {
                object obj = ResourceManager.GetObject("confirmedpbm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap dermaclub {
            get {
                object obj = ResourceManager.GetObject("dermaclub", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap FrameInternoLimpo {
            get {
                object obj = ResourceManager.GetObject("FrameInternoLimpo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap FrmPagamentoCheque {
            get {
                object obj = ResourceManager.GetObject("FrmPagamentoCheque", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap funcional {
            get {
                object obj = ResourceManager.GetObject("funcional", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap informacoes {
            get {
                object obj = ResourceManager.GetObject("informacoes", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Insatisfeito {
            get {
                object obj = ResourceManager.GetObject("Insatisfeito", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap LicenseServerAtencao {
            get {
                object obj = ResourceManager.GetObject("LicenseServerAtencao", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap beltaro {
            get {
                object obj = ResourceManager.GetObject("beltaro", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Beltaro_img_new {
            get {
                object obj = ResourceManager.GetObject("Beltaro_img_new", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Beltaro_Logo_New {
            get {
                object obj = ResourceManager.GetObject("Beltaro_Logo_New", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Beltaro_Logo_New__2_ {
            get {
                object obj = ResourceManager.GetObject("Beltaro_Logo_New__2_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Beltaro_New__1_ {
            get {
                object obj = ResourceManager.GetObject("Beltaro_New__1_", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Beltaro_RGB {
            get {
                object obj = ResourceManager.GetObject("Beltaro_RGB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap BeltaroBiometria {
            get {
                object obj = ResourceManager.GetObject("BeltaroBiometria", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Logo_Beltaro_25x16 {
            get {
                object obj = ResourceManager.GetObject("Logo_Beltaro_25x16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap logo2 {
            get {
                object obj = ResourceManager.GetObject("logo2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap mdi_info_beltaro {
            get {
                object obj = ResourceManager.GetObject("mdi-info-beltaro", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap mdiInfo {
            get {
                object obj = ResourceManager.GetObject("mdiInfo", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap mdiInfoBeltaro {
            get {
                object obj = ResourceManager.GetObject("mdiInfoBeltaro", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Muito_Insatisfeito {
            get {
                object obj = ResourceManager.GetObject("Muito_Insatisfeito", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Muito_Satisfeito {
            get {
                object obj = ResourceManager.GetObject("Muito_Satisfeito", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Nao_Opinar {
            get {
                object obj = ResourceManager.GetObject("Nao_Opinar", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap naoautorizadopbm {
            get {
                object obj = ResourceManager.GetObject("naoautorizadopbm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Neutro {
            get {
                object obj = ResourceManager.GetObject("Neutro", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap open_in_new_16 {
            get {
                object obj = ResourceManager.GetObject("open_in_new-16", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap picPrincipal_Image {
            get {
                object obj = ResourceManager.GetObject("picPrincipal.Image", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap picPrincipal_Image_beltaro {
            get {
                object obj = ResourceManager.GetObject("picPrincipal.Image-beltaro", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap Satisfeito {
            get {
                object obj = ResourceManager.GetObject("Satisfeito", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap sistemaAutorizador {
            get {
                object obj = ResourceManager.GetObject("sistemaAutorizador", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static string TokenBPayKit {
            get {
                return ResourceManager.GetString("TokenBPayKit", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap vendaCancelada {
            get {
                object obj = ResourceManager.GetObject("vendaCancelada", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        internal static System.Drawing.Bitmap VendaConfirmada {
            get {
                object obj = ResourceManager.GetObject("VendaConfirmada", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
