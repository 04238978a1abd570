-- Stand-in for the back-office system (retaguarda), a host that fills the PDV database: plain data of
-- one store (company 1, branch 1, till 1, one operator). Every URL parameter points at 127.0.0.1.
-- Safe to load again.

INSERT INTO prc_filial (cd_emp, cd_filial, rz_filial, nm_fant, cgc, insc_est, insc_muni, end_filial, numero,
                        complemento, bairro, cep, cd_cid, tel, email, cnae, flag_micro_empresa, cd_regime_trib_sn, aliq_icms)
VALUES (1, 1, 'FARMACIA MODELO LTDA', 'FARMACIA MODELO', '11222333000181', '110042490114', '12345678',
        'RUA DAS FLORES', '100', 'LOJA 1', 'CENTRO', '01001000', 1, '1133334444', 'loja1@farmaciamodelo.com.br',
        '4771701', 3, 0, 18.00)
ON CONFLICT DO NOTHING;

INSERT INTO pdv_cx (cd_cx, cd_emp, cd_filial, mdl_imp_fc, nm_term, sts_pdv, util_blnc, util_gav, vel_com_blnc,
                    ip_caixa, host_name, emissor, flag_nfse, flag_nfce)
VALUES (1, 1, 1, 8, 'CAIXA 01', 0, 0, 0, 9600, '127.0.0.1', 'localhost', 0, 0, 1)
ON CONFLICT DO NOTHING;

-- Operator 1, password 1234 (stored with clsFuncoes.Crypt).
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
  (1, 0, 'WEB_SERVICE_PEC_NORTADEX', 'http://127.0.0.1:8080/wsconvenio'),
  (1, 1, 'VALOR_MAX_EM_CAIXA', '3000.00')
ON CONFLICT DO NOTHING;
