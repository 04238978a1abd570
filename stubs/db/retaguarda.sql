-- Stand-in for the back-office system (retaguarda), a host that fills the PDV database: plain data of
-- one store (company 1, branch 1, till 1, administrator and operator). Every URL parameter points at 127.0.0.1.
-- Safe to load again.

INSERT INTO prc_filial (cd_emp, cd_filial, rz_filial, nm_fant, cgc, insc_est, insc_muni, end_filial, numero,
                        complemento, bairro, cep, cd_cid, tel, email, cnae, flag_micro_empresa, cd_regime_trib_sn, aliq_icms)
VALUES (1, 1, 'FARMACIA MODELO LTDA', 'FARMACIA MODELO', '11222333000181', '110042490114', '12345678',
        'RUA DAS FLORES', '100', 'LOJA 1', 'CENTRO', '01001000', 1, '1133334444', 'loja1@farmaciamodelo.com.br',
        '4771701', 3, 0, 18.00)
ON CONFLICT DO NOTHING;

INSERT INTO pdv_cx (cd_cx, cd_emp, cd_filial, mdl_imp_fc, nm_term, sts_pdv, util_blnc, util_gav, vel_com_blnc,
                    ip_caixa, host_name, emissor, flag_nfse, flag_nfce)
VALUES (1, 1, 1, 8, 'CAIXA 01', 0, 0, 1, 9600, '127.0.0.1', 'localhost', 0, 0, 1)
ON CONFLICT DO NOTHING;

-- User 1, the administrator: the program checks him against its password of the day (Usuario.GetSenhaUsuario), not this column.
INSERT INTO glb_usu (cd_usu, nm_usu, senha, sit) VALUES (1, 'OPERADOR', 'YXdrZQ==', 0) ON CONFLICT DO NOTHING;
INSERT INTO glb_usu_filial (cd_usu, cd_filial) VALUES (1, 1) ON CONFLICT DO NOTHING;

INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES
  (1, 0, 'AMBIENTE_PRODUCAO_NFCE', '0'),
  (1, 0, 'CD_CLI_PADRAO', '1'),
  (1, 0, 'CD_VEND_DEFAULT', '1'),
  (1, 0, 'IMP_NM_FANT_CUPOM', '1'),
  (1, 0, 'MSG_FINAL_CUPOM', 'OBRIGADO PELA PREFERENCIA'),
  (1, 0, 'VALOR_MAX_EM_CAIXA', '5000.00'),
  (1, 0, 'USA_BELTARO_PROMO', 'N'),
  (1, 0, 'URL_SERV_EMIS_NFCE', 'http://127.0.0.1:8080/nfce/emissao'),
  (1, 0, 'URL_SERV_EMIS_VIA_JSON_NFCE', 'http://127.0.0.1:8080/nfce/emissao-json'),
  (1, 0, 'URL_SERV_CANCEL_NFCE', 'http://127.0.0.1:8080/nfce/cancelamento'),
  (1, 0, 'URL_SERV_INUT_NFCE', 'http://127.0.0.1:8080/nfce/inutilizacao'),
  (1, 0, 'URL_CONSULTA_NFCE', 'http://127.0.0.1:8080/nfce/consulta'),
  (1, 0, 'URL_API_REST_NFSERVER', 'http://127.0.0.1:8080/nfserver'),
  (1, 0, 'URL_BELTARO_PROMO', 'http://127.0.0.1:8080/beltaropromo'),
  (1, 0, 'URL_CARTAO_MARKA', 'http://127.0.0.1:8080/marka'),
  (1, 0, 'URL_FAR_POPULAR', 'http://127.0.0.1:8080/farmaciapopular'),
  (1, 0, 'URL_FAR_POPULAR_HOMOL', 'http://127.0.0.1:8080/farmaciapopular'),
  (1, 0, 'API_CONVENIO_URL', 'http://127.0.0.1:8080/convenio'),
  (1, 0, 'PIX_URL', 'http://127.0.0.1:8080/pix'),
  (1, 0, 'QR_BELTARO_LIBERADO_PARA_FILIAL', '1'),
  (1, 0, 'WEB_SERVICE_PEC_NORTADEX', 'http://127.0.0.1:8080/wsconvenio'),
  (1, 1, 'VALOR_MAX_EM_CAIXA', '3000.00')
ON CONFLICT DO NOTHING;

-- TE: TEF dedicado pela CliSiTef (substituto stubs/native/clisitef.c): servidor SiTef, loja e terminal do caixa 1.
INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES
  (1, 0, 'TP_TEF', '1'),
  (1, 0, 'GERENCIADOR_TEF', '0'),
  (1, 0, 'IP_SERV_TEF', '127.0.0.1'),
  (1, 0, 'CD_EMP_TEF_SCOPE', '1')
ON CONFLICT DO NOTHING;
UPDATE pdv_cx SET id_term_tef = 'SE000001' WHERE cd_emp = 1 AND cd_filial = 1 AND cd_cx = 1 AND id_term_tef IS NULL;
-- I22: TEF pelo Scope (GERENCIADOR_TEF 1, substituto stubs/native/scopeapi.c): empresa e filial Scope; o POS Scope é
-- o id_term_tef do caixa, só dígitos.
INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES (1, 0, 'CD_FILIAL_TEF_SCOPE', '1')
ON CONFLICT DO NOTHING;

-- S: the operator session. User 1 is the administrator (his password is the program's password of the
-- day, Usuario.GetSenhaUsuario); operator 2, password 1234, is a cashier whose group may open the till
-- (procedure 1, AbrirCaixaPdv).
INSERT INTO glb_usu (cd_usu, nm_usu, senha, sit) VALUES (2, 'CAIXA', 'YXdrZQ==', 0) ON CONFLICT DO NOTHING;
INSERT INTO glb_usu_filial (cd_usu, cd_filial) VALUES (2, 1) ON CONFLICT DO NOTHING;
INSERT INTO fp_func (cd_emp, cd_fun, nm_fun, pri_nm, sts_fun, cd_func_usu) VALUES
  (1, 1, 'ADMINISTRADOR DO SISTEMA', 'ADMINISTRADOR', 0, 1), (1, 2, 'MARIA DO CAIXA', 'MARIA', 0, 2)
ON CONFLICT DO NOTHING;
INSERT INTO glb_grp_usu (cd_grp, nm_grp, td_priv) VALUES (1, 'ADMINISTRADORES', 1), (2, 'CAIXAS', 0) ON CONFLICT DO NOTHING;
INSERT INTO glb_usu_grp (cd_usu, cd_grp) VALUES (1, 1), (2, 2) ON CONFLICT DO NOTHING;
INSERT INTO glb_grp_usu_autr (cd_grp, cd_procd, tp_procd) VALUES (2, 1, 1) ON CONFLICT DO NOTHING;
-- I22: digital do operador 2 cadastrada pelo leitor Nitgen (substituto: o dedo "indicador direito do operador 2" em
-- digital.txt), usada com VALIDAR_USUARIO_POR_BIOMETRIA ligado.
UPDATE glb_usu SET biometria = 'NBFIRAHIc3iccy09pF1BLEYe0vpPyySvvlP7T9nZP50leuqs=' WHERE cd_usu = 2 AND biometria IS NULL;

-- VS: products and prices of the store (sale screen). 100 and 200 sell by the unit (EAN 7891000001004 and
-- 7891000002001); 1234 sells by weight through scale labels 2 + 4-digit code + ... (USA_BALANCA). Seller 3
-- works at the sales counter; the branch has no default seller, so the operator chooses one (F3).
INSERT INTO est_prod_un_med (cd_emp, cd_ctr_un, ds_un, tp_un) VALUES (1, 1, 'UN', 0), (1, 2, 'KG', 1) ON CONFLICT DO NOTHING;
INSERT INTO est_trib (cd_trib, cd_trib_fc, icms) VALUES (1, '000', 1) ON CONFLICT DO NOTHING;
INSERT INTO est_prod (cd_emp, cd_prod, ds_prod, ds_usual, sts_prod, cd_un_vd, ncm_prod) VALUES
  (1, 100, 'DIPIRONA SODICA 500MG 10 COMPRIMIDOS', 'DIPIRONA 500MG 10CP', 0, 1, '30049099'),
  (1, 200, 'GAZE ESTERIL 7,5X7,5CM 10 UNIDADES', 'GAZE ESTERIL 10UN', 0, 1, '30059090'),
  (1, 1234, 'CHA DE CAMOMILA A GRANEL', 'CHA CAMOMILA KG', 0, 2, '09109900')
ON CONFLICT DO NOTHING;
INSERT INTO est_prod_cd_barra (cd_emp, cd_barra, cd_prod, principal_cod_barra) VALUES
  (1, '7891000001004', 100, 1), (1, '7891000002001', 200, 1), (1, '1234', 1234, 1)
ON CONFLICT DO NOTHING;
INSERT INTO est_prod_cpl (cd_emp, cd_filial, cd_prod, tp_prod, cd_trib_vd, qt_est, cd_cst_pis, cd_cst_cofins, vlr_custo) VALUES
  (1, 1, 100, 0, 1, 50, '01', '01', 4.20), (1, 1, 200, 0, 1, 30, '01', '01', 2.10), (1, 1, 1234, 0, 1, 10, '01', '01', 40.00)
ON CONFLICT DO NOTHING;
INSERT INTO est_prod_preco (cd_emp, cd_filial, cd_prod, vlr_tabela, vlr_oferta, sts_preco, perc_desc_limite) VALUES
  (1, 1, 100, 8.90, 0, 0, 20), (1, 1, 200, 5.50, 0, 0, 10), (1, 1, 1234, 89.00, 0, 0, 0)
ON CONFLICT DO NOTHING;
-- 300 is a service (tp_prod 10): the S receipt (FILIAL_EMITE_RPS_PDV) takes its code and the value charged.
INSERT INTO est_prod (cd_emp, cd_prod, ds_prod, ds_usual, sts_prod, cd_un_vd) VALUES
  (1, 300, 'APLICACAO DE INJETAVEL', 'APLICACAO INJETAVEL', 0, 1) ON CONFLICT DO NOTHING;
INSERT INTO est_prod_cpl (cd_emp, cd_filial, cd_prod, tp_prod) VALUES (1, 1, 300, 10) ON CONFLICT DO NOTHING;
INSERT INTO glb_ibpt (ncm, perc_aliq_federal_nacional, perc_aliq_federal_importador, perc_aliq_estadual, perc_aliq_municipal) VALUES
  ('30049099', 13.45, 15.45, 18.00, 0), ('30059090', 13.45, 15.45, 18.00, 0), ('09109900', 8.60, 10.60, 18.00, 0)
ON CONFLICT DO NOTHING;
INSERT INTO glb_config_aceite_lgpd (cd_config_aceite_lgpd) VALUES (1) ON CONFLICT DO NOTHING;
INSERT INTO fp_cargo (cd_emp, cd_cargo, ds_cargo, tp_cargo) VALUES (1, 1, 'VENDEDOR', 1), (1, 2, 'ADMINISTRATIVO', 0) ON CONFLICT DO NOTHING;
UPDATE fp_func SET cd_cargo = 2 WHERE cd_emp = 1 AND cd_fun IN (1, 2) AND cd_cargo IS NULL;
-- Seller 3 may give up to 5% on an item; seller 4 (the manager) authorises up to 30%. Passwords 1234.
INSERT INTO glb_usu (cd_usu, nm_usu, senha, sit) VALUES (3, 'JOAO', 'YXdrZQ==', 0), (4, 'CARLA', 'YXdrZQ==', 0) ON CONFLICT DO NOTHING;
INSERT INTO glb_usu_filial (cd_usu, cd_filial) VALUES (3, 1), (4, 1) ON CONFLICT DO NOTHING;
INSERT INTO fp_func (cd_emp, cd_fun, nm_fun, pri_nm, sts_fun, cd_cargo, cd_func_usu, perc_desc, libera_desc) VALUES
  (1, 3, 'JOAO DO BALCAO', 'JOAO', 0, 1, 3, 5, 0), (1, 4, 'CARLA GERENTE', 'CARLA', 0, 1, 4, 30, 1)
ON CONFLICT DO NOTHING;
INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES
  (1, 1, 'CD_VEND_DEFAULT', '0'), (1, 0, 'USA_BALANCA', '1')
ON CONFLICT DO NOTHING;
-- VS: the branch's city and the till's NFC-e series 1, numbered from 1.
INSERT INTO glb_cid (cd_cid, ds_cid, uf, cd_uf_ibge, cd_municipio_ibge) VALUES (1, 'SAO PAULO', 'SP', 35, '3550308') ON CONFLICT DO NOTHING;
INSERT INTO pdv_cx_est_nf_serie (cd_emp, cd_filial, cd_nf_serie, cd_cx, cd_nf_ini) VALUES (1, 1, '1', 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO est_nfce_nr (cd_emp, cd_filial, cd_nf_serie, cd_nf) VALUES (1, 1, '1', 0) ON CONFLICT DO NOTHING;

-- PR: promotion, loyalty, PBM and convênio services (stubs/Servidores on 127.0.0.1:8080); each stays off until its flag is set.
INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES
  (1, 0, 'BELTARO_PROMO_COMPANY', '1'),
  (1, 0, 'CONCENTRADOR_PBM_IP', '127.0.0.1:8080'),
  (1, 0, 'CONCENTRADOR_DERMACLUB_IP', 'http://127.0.0.1:8080/'),
  (1, 0, 'CODIGO_ACESSO_PEC_NORTADEX', 'FARMACIA1'),
  (1, 0, 'OPERADOR_PEC_NORTADEX', 'PDV'),
  (1, 0, 'CRESCE_VENDAS_URL', 'http://127.0.0.1:8080/crescevendas'),
  (1, 0, 'PROPZ_URL', 'http://127.0.0.1:8080/propz'),
  (1, 0, 'DOTZ_URL', 'http://127.0.0.1:8080/dotz'),
  (1, 0, 'FIDELIDADE_BEMMAIS_URL_WEBSERVICE', 'http://127.0.0.1:8080/bemmais'),
  (1, 0, 'FIDELIDADE_BEMMAIS_TOKEN_ACESSO', 'BEMMAIS-LOJA1'),
  (1, 0, 'CONSIGNET_ENDERECO_COMUNICACAO', 'http://127.0.0.1:8080/consignet'),
  (1, 0, 'CONSIGNET_USUARIO', 'FARMACIA1'),
  (1, 0, 'CONSIGNET_SENHA', 'Myo2IiMvWmV/'),
  (1, 0, 'RESHOP_URL', 'http://127.0.0.1:8080/reshop'),
  (1, 0, 'RESHOP_USER', 'farmacia1'),
  (1, 0, 'RESHOP_SENHA', 'reshop123')
ON CONFLICT DO NOTHING;
INSERT INTO pbm_credencial (cd_emp, cd_filial, cd_tp_pbm, url) VALUES (1, 1, 4, 'http://127.0.0.1:8080') ON CONFLICT DO NOTHING;
-- NF: the consumer-final customer (CD_CLI_PADRAO) and the till's NFC-e settings (CSC and its id for the
-- QR code); the A1 certificate itself is made at start by stubs/db/certificado.sh.
INSERT INTO rc_cli (cd_emp, cd_cli, rz_cli, cons_final) VALUES (1, 1, 'CONSUMIDOR FINAL', 1) ON CONFLICT DO NOTHING;
INSERT INTO pdv_cx_nfce (cd_emp, cd_filial, cd_cx, csc_token, id_token) VALUES (1, 1, 1, 'CSC-LOJA-0001', '000001') ON CONFLICT DO NOTHING;
-- VS: payment methods the operator picks on the sale screen (frmFormaPgto).
INSERT INTO est_forma_pgto (cd_emp, cd_frm_pgto, ds_frm_pgto, flag_desc_balcao) VALUES
  (1, 1, 'A VISTA', 0), (1, 2, 'CARTAO', 0), (1, 3, 'CONVENIO', 1)
ON CONFLICT DO NOTHING;
-- VS: the store allows item discounts and price checks at the till.
INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES
  (1, 0, 'PERMITE_DESCONTOS', '1'), (1, 0, 'PERMITE_CONS_PRECO_PDV', '1'), (1, 0, 'PERMITE_MESCLAR_ORCAMENTOS', '1')
ON CONFLICT DO NOTHING;

-- C4: CRM Bônus, Plataforma Beltaro (HTTPS, port 8443) and SuperTroco stand-ins (stubs/Servidores); each stays off until its flag is set.
INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES
  (1, 0, 'CRM_BONUS_URL', 'http://127.0.0.1:8080/crmbonus'),
  (1, 0, 'PLATAFORMA_BELTARO_AMBIENTE_INTEGRACAO', '2'),
  (1, 0, 'PLATAFORMA_BELTARO_TOKEN_AMBIENTE_OUTROS', 'https://127.0.0.1:8443/plataforma/token'),
  (1, 0, 'PLATAFORMA_BELTARO_MOTOR_DESCONTO_AMBIENTE_OUTROS', 'https://127.0.0.1:8443/plataforma'),
  (1, 0, 'PLATAFORMA_BELTARO_USUARIO_IXLEDOR_ACESSO', 'pdv-ixledor'),
  (1, 0, 'PLATAFORMA_BELTARO_SENHA_IXLEDOR_ACESSO', 'segredo-pdv'),
  (1, 0, 'PLATAFORMA_BELTARO_USUARIO_FILIAL_ACESSO', 'filial1'),
  (1, 0, 'PLATAFORMA_BELTARO_SENHA_FILIAL_ACESSO', 'filial123')
ON CONFLICT DO NOTHING;
INSERT INTO glb_integra_super_troco (cd_integra_super_troco, status, flag_habilitado, operacao_troco, operacao_outros_meios_pgto, cd_forn_super_troco,
    timeout_comunicacao, url_comunicacao, pin_controle_super_troco, usuario_super_troco, senha_super_troco, oferta_pinpad, alerta_cancelamento)
  VALUES (1, 1, 0, 1, 0, 900, 30, 'http://127.0.0.1:8080/supertroco/platinum', '1234', 'farmacia1', 'st123', 0, 1) ON CONFLICT DO NOTHING;
INSERT INTO glb_integra_super_troco_filial (cd_integra_super_troco, cd_filial) VALUES (1, 1) ON CONFLICT DO NOTHING;

-- B4: the televendas server (PdvSRV) and the Farmácia Popular pharmacy login, both on the stubs/Servidores stand-ins.
INSERT INTO prc_filial_srv_tele (cd_emp, cd_filial, cd_srv, srv, offline, tp_conexao) VALUES (1, 1, 1, '127.0.0.1:8080', 0, 0) ON CONFLICT DO NOTHING;
INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES
  (1, 0, 'NM_USU_FARMACIA_POPULAR', 'FARMACIA01'), (1, 0, 'SENHA_USU_FARMACIA_POPULAR', 'fp2024')
ON CONFLICT DO NOTHING;

-- M4: Marka (the store's login), NetPoints and PosConnect (the branch's account, a POS terminal on till 1, Visa
-- credit and debit) stand-ins (stubs/Servidores); the store's loyalty integration is NetPoints (TP_INTEGRACAO_FIDEL 3,
-- points kept there), Marka (2) is off, PosConnect stays off until LIBERA_ACESSO_POS_CONNECT is set.
INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES
  (1, 0, 'ID_EMP_MARKA', '1'), (1, 0, 'ID_FILIAL_MARKA', '1'), (1, 0, 'ID_LOGIN_MARKA', 'loja1'), (1, 0, 'SENHA_LOGIN_MARKA', 'marka1'),
  (1, 0, 'URL_WS_NETPOINTS', 'http://127.0.0.1:8080/netpoints/ws/ResgateProdutosServiceEndpointImpl?wsdl'),
  (1, 0, 'TP_INTEGRACAO_FIDEL', '3'), (1, 0, 'CONTROLE_PONTOS_EXTERNO', '1')
ON CONFLICT DO NOTHING;
-- NetPoints: customer 2, the member the stand-in knows by CPF (5000 points); the exchange codes of 100 and 200 there
-- (501, 502); budget 9, his exchange of two 100 at 1500 points each, his card being his CPF (F6 on the sale screen).
INSERT INTO rc_cli (cd_emp, cd_cli, rz_cli, nm_fant, cgc_cpf, sts_cli, cons_final) VALUES (1, 2, 'JOSE DA SILVA', 'JOSE DA SILVA', '52998224725', 0, 0)
ON CONFLICT DO NOTHING;
INSERT INTO rc_cli_fideli_pontos_est_prod_para_troca (cd_emp, cd_prod, cd_prod_parceiro) VALUES (1, 100, 501), (1, 200, 502) ON CONFLICT DO NOTHING;
INSERT INTO est_orc (cd_emp, cd_filial, cd_orc, sts_orc, cd_cli, nm_cli, cd_vend, vd_troca_fidel, nr_cartao_fidelidade) VALUES
  (1, 1, 9, '0', 2, 'JOSE DA SILVA', 3, 1, '52998224725') ON CONFLICT DO NOTHING;
INSERT INTO est_orc_cpl (cd_emp, cd_filial, cd_orc, cd_it, cd_prod, cd_barra, ds_usual, qt, vlr_it, vlr_tot_it, vlr_desc, qtde_ponto_fidel) VALUES
  (1, 1, 9, 1, 100, '7891000001004', 'DIPIRONA 500MG', 2, 8.90, 17.80, 0, 1500) ON CONFLICT DO NOTHING;
INSERT INTO pos_connect_configuracao VALUES (1, 'sk_loja1', 'http://127.0.0.1:8080/posconnect', 'acc_loja1', 2, 120) ON CONFLICT DO NOTHING;
INSERT INTO pos_connect_terminal VALUES (1, 'PB0000001', 'POS BALCAO', 1, 1) ON CONFLICT DO NOTHING;
INSERT INTO rc_adm_cartao (cd_emp, cd_adm_cartao, nm_usual, tp_adm, parc, cd_bandeira_tef) VALUES
  (1, 10, 'VISA CREDITO', 2, 1, 3), (1, 11, 'VISA DEBITO', 3, 1, 3) ON CONFLICT DO NOTHING;
INSERT INTO pos_connect_bandeira VALUES (1, 'VISA') ON CONFLICT DO NOTHING;
INSERT INTO pos_connect_vinculo_bandeira_ixledor VALUES (1, 10, 2), (1, 11, 1) ON CONFLICT DO NOTHING;
-- A4: the central store server (stubs/Servidores OrcamentoSRV) and a crediário customer with two open invoices there.
INSERT INTO prc_filial_srv_orc (cd_emp, cd_filial, cd_srv, srv, offline, tp_conexao) VALUES (1, 1, 1, '127.0.0.1:8080', 0, 0) ON CONFLICT DO NOTHING;
INSERT INTO rc_cli (cd_emp, cd_cli, rz_cli) VALUES (1, 50, 'ANA CREDIARIO') ON CONFLICT DO NOTHING;
-- Active (sts_cli 0): her CPF identifies her on the sale screen (Ctrl+Shift+I).
UPDATE rc_cli SET sts_cli = 0 WHERE cd_emp = 1 AND cd_cli = 50 AND sts_cli IS NULL;
INSERT INTO rc_cli_crediario (cd_emp, cd_cli) VALUES (1, 50) ON CONFLICT DO NOTHING;
INSERT INTO rc_deb (cd_emp, cd_rc_deb, cd_filial, cd_cli, nr_fatura, dt_lancto, dt_vencto, vlr_liquido) VALUES
  (1, 900, 1, 50, '900', '2026-11-01', '2026-12-10', 50), (1, 901, 1, 50, '901', '2026-11-01', '2027-01-10', 30) ON CONFLICT DO NOTHING;
-- D4: Fidelize agreement (SOAP) and ProFarma agreement API stand-ins (stubs/Servidores Fidelize, ProFarma).
INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES
  (1, 0, 'FIDELIZE_URL', 'http://127.0.0.1:8080/fidelize'), (1, 0, 'FIDELIZE_COD_CONVENIO', '15'), (1, 0, 'FIDELIZE_COD_CONVENIADO', '1'),
  (1, 0, 'API_CONVENIO_TOKEN_ACESSO', 'chave-loja1')
ON CONFLICT DO NOTHING;
-- I25: customer 7, a municipal servant: agreement 40 of type Consignet (4) with his registration there, and the CPF that
-- the Consignet and Fidelize stand-ins know (payroll margin 200.00; Fidelize card 6363000100).
INSERT INTO rc_cli (cd_emp, cd_cli, rz_cli, cgc_cpf, sts_cli, cons_final, id_consignet) VALUES (1, 7, 'JOSE SERVIDOR', '12345678909', 0, 0, 'SRV7')
ON CONFLICT (cd_emp, cd_cli) DO UPDATE SET cgc_cpf = EXCLUDED.cgc_cpf, id_consignet = EXCLUDED.id_consignet;
-- His name, as customer 2 has it (the Ctrl+N loyalty screen shows and greets him by nm_fant).
UPDATE rc_cli SET nm_fant = rz_cli WHERE cd_emp = 1 AND cd_cli = 7 AND nm_fant IS NULL;
INSERT INTO rc_cli_conv (cd_emp, cd_conv, cd_cli, ds_conv, tp_conv, id_consignet) VALUES (1, 40, 7, 'PREFEITURA CONSIGNET', 4, 'PREF40') ON CONFLICT DO NOTHING;
INSERT INTO rc_cli_conv_rc_cli (cd_emp, cd_cli, cd_conv, matricula) VALUES (1, 7, 40, 'M123') ON CONFLICT DO NOTHING;
-- I25: the payment method CONVENIO (3) takes agreement receipts (currency type 4, TpFormaPgtoConvenio).
INSERT INTO est_forma_pgto_moeda (cd_emp, cd_frm_pgto, cd_tp_moeda) VALUES (1, 3, 4) ON CONFLICT DO NOTHING;
-- I20: rows of the sale screen's jobs. Discounts by job title (sellers, cargo 1: 10% on every product, 15% on 100) and
-- "verba" (100 and 200, up to their perc_desc_limite), both allowed at the till; a donation entity (Ctrl+D); the
-- DermaClub project of product 100 (concentrator id 1033, stubs/Servidores/Pbm.cs) and the PBM customers picked on a PBM
-- sale (TrnCentre automatically); the Daldaren discount partner (Ctrl+Shift+H, stubs/Servidores/Daldaren.cs); a loyalty
-- card type (Ctrl+N); the Consignet agreement 40 of customer 7 (stubs/Servidores/Consignet.cs); the currencies each
-- payment method takes (F3 cash ... F12 crediário on the payment screen, its shortcut switched on).
INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES
  (1, 0, 'PERMITE_DESCONTO_CARGOS_PDV', '1'), (1, 0, 'PERMITE_DESCONTO_VERBA_PDV', '1'),
  (1, 0, 'LIBERA_ATALHO_RECEBIMENTO_CREDIARIO', '1')
ON CONFLICT DO NOTHING;
INSERT INTO est_prod_desc_cargo (cd_emp, cd_tbl_desc_cargo, cd_cargo, cd_filial, cd_prod, perc_desc) VALUES
  (1, 1, 1, 0, 0, 10), (1, 2, 1, 1, 100, 15) ON CONFLICT DO NOTHING;
-- The managers' group (Carla, user 4) may authorise a verba discount (procedure 42).
INSERT INTO glb_grp_usu (cd_grp, nm_grp, td_priv) VALUES (3, 'GERENTES', 0) ON CONFLICT DO NOTHING;
INSERT INTO glb_usu_grp (cd_usu, cd_grp) VALUES (4, 3) ON CONFLICT DO NOTHING;
INSERT INTO glb_grp_usu_autr (cd_grp, cd_procd, tp_procd) VALUES (3, 42, 1) ON CONFLICT DO NOTHING;
UPDATE est_prod_preco SET flag_verba_descon = 2 WHERE cd_emp = 1 AND cd_filial = 1 AND cd_prod IN (100, 200) AND flag_verba_descon = 0;
INSERT INTO est_entidade_doacao (cd_emp, cd_entid, nm_entid, msg_imp_cupom_entid) VALUES
  (1, 1, 'LAR SAO VICENTE', 'O LAR SAO VICENTE AGRADECE A SUA DOACAO') ON CONFLICT DO NOTHING;
INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES (1, 0, 'QTDE_VIAS_COMPR_DOACAO', '1') ON CONFLICT DO NOTHING;
INSERT INTO rc_cli (cd_emp, cd_cli, rz_cli, cons_final, rot_conv_ext, rot_conv_ext_auto_pdv) VALUES
  (1, 60, 'DERMACLUB', 0, 16, 0), (1, 61, 'TRN CENTRE', 0, 4, 1), (1, 62, 'FUNCIONAL CARD', 0, 6, 0), (1, 63, 'E-PHARMA', 0, 3, 0)
ON CONFLICT DO NOTHING;
INSERT INTO rc_cli_conv (cd_emp, cd_conv, cd_cli, ds_conv, tp_conv, instrucoes) VALUES
  (1, 60, 60, 'DERMACLUB', 0, 'DESCONTO DERMACLUB PARA O CLIENTE CADASTRADO NO PROGRAMA: SHIFT+F7 COM O CPF DO CLIENTE.'),
  (1, 61, 61, 'TRN CENTRE', 0, NULL), (1, 62, 62, 'FUNCIONAL CARD', 0, NULL), (1, 63, 63, 'E-PHARMA', 0, NULL)
ON CONFLICT DO NOTHING;
INSERT INTO est_pbm_projeto (cd_emp, cd_projeto, ds_projeto, cd_projeto_ext) VALUES (1, 1, 'DERMACLUB', 1033) ON CONFLICT DO NOTHING;
INSERT INTO est_pbm_projeto_est_prod (cd_emp, cd_projeto, cd_prod) VALUES (1, 1, 100) ON CONFLICT DO NOTHING;
INSERT INTO est_pbm_projeto_rc_cli_conv (cd_emp, cd_projeto, cd_conv) VALUES (1, 1, 60) ON CONFLICT DO NOTHING;
INSERT INTO glb_parceiro (cd_emp, cd_parceiro, ds_parceiro, endpoint_parceiro, cd_identificador, exige_cadastro) VALUES
  (1, 1, 'DALDAREN', 'http://127.0.0.1:8080/daldaren/', 'FARMACIA1', 0) ON CONFLICT DO NOTHING;
INSERT INTO glb_tp_fidel_linxpromo (cd_emp, cd_ctr, cd_tp_cartao, ds_tp_cartao, prefixo_tp_cartao, sts_tp_cartao) VALUES
  (1, 1, '1', 'CARTAO FIDELIDADE', '637', '1') ON CONFLICT DO NOTHING;
-- Ana (customer 50, CPF 111.444.777-35) may take up to 3 crediário instalments of at least 15,00.
UPDATE rc_cli SET cgc_cpf = '11144477735', cons_final = 0 WHERE cd_emp = 1 AND cd_cli = 50 AND cgc_cpf IS NULL;
UPDATE rc_cli_crediario SET qtde_max_parc_vd = 3, vlr_min_parc = 15 WHERE cd_emp = 1 AND cd_cli = 50 AND qtde_max_parc_vd IS NULL;
-- Currencies (enumTpFormaPgto): A VISTA takes cash, cheques, card, crediário, vouchers and duplicata; CARTAO the card;
-- CONVENIO the agreement, cash and card.
INSERT INTO est_forma_pgto_moeda (cd_emp, cd_frm_pgto, cd_tp_moeda) VALUES
  (1, 1, 0), (1, 1, 1), (1, 1, 2), (1, 1, 3), (1, 1, 5), (1, 1, 6), (1, 1, 7), (1, 1, 8),
  (1, 2, 3), (1, 3, 0), (1, 3, 3)
ON CONFLICT DO NOTHING;
-- I19: values the start hands to clsObjetos (mdiMenu): the till has a drawer (pdv_cx.util_gav) and emits NFC-e
-- (emissor 0); the MF-e folders; system contingency, PAF-SC and a televendas till are off; OpenCashBack
-- (stubs/Servidores Cashback) stays off until its flag is set.
INSERT INTO pdv_parametro (cd_emp, cd_filial, nm_parametro, vl_parametro) VALUES
  (1, 0, 'EMITIR_CONTINGENCIA_SISTEMA', '0'), (1, 0, 'PAF_SC', '0'), (1, 0, 'PDV_TELEVENDAS', '0'),
  (1, 0, 'PASTA_INPUT_MFE', '/tmp/pdv-mfe/input'), (1, 0, 'PASTA_OUTPUT_MFE', '/tmp/pdv-mfe/output'),
  (1, 0, 'OPENCASHBACK_HABILITADO', '0'), (1, 0, 'OPENCASHBACK_URL', 'http://127.0.0.1:8080/opencashback'),
  (1, 0, 'OPENCASHBACK_EMAIL', 'pdv@farmaciamodelo.com.br'), (1, 0, 'OPENCASHBACK_SENHA', 'ock123'),
  (1, 0, 'OPENCASHBACK_TERMINAL', 'CAIXA 01'), (1, 0, 'OPENCASHBACK_VERSAO', '1')
ON CONFLICT DO NOTHING;
