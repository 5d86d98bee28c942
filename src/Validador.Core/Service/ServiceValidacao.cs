/*
 * Validates a batch of book files one at a time and returns one result per file. For each file it
 * asks remote services for the Simples Nacional flag, a "downloaded" flag and a CF/DF–CNPJ match,
 * fetches PNL data and writes it encrypted to a temporary file, then runs offline checks and an
 * unmanaged validation DLL driven by an XML parameter document. On success the file is copied to
 * the validated folder, an encrypted summary XML is written and the result is recorded through
 * HelperXml. A log file is written for every file that reaches the services. Once a result comes
 * back as cancelled, each remaining file is marked cancelled without contacting any service.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using Validador.Core.Util;
using Validador.Core.Enums;
using System.Security;
using System.Xml;
using System.Text;
using Validador.Core.TO;
using Validador.Core.ServiceReferences;

namespace Validador.Core.Service
{
    public static class ServiceValidacao
    {        
        /// <summary>
        /// Opens a new public upload client for each call and disposes it before returning, so the
        /// result is just the service's answer; exceptions from the service propagate to the
        /// caller.
        /// </summary>
        public static bool ValidarInscricaoCnpf(string inscricao, string cnpj)
        {
            using (var cliente = new ServiceReferences.ClienteUploadPublico())
            {
                if (!cliente.ValidaInscricaoCNPF(inscricao, cnpj))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Results are appended in input order, but any exception aborts the whole batch through
        /// the catch below, so nothing is returned for files already processed, while files they
        /// copied or wrote stay on disk.
        /// </summary>
        public static List<TOResultadoValidacao> ValidarArquivos(List<Arquivo> arquivos, TOCertificadoDigital certificado)
        {
            List<TOResultadoValidacao> retorno = new List<TOResultadoValidacao>();
            // Once set, this flag stays true, because the branch that reassigns it is no longer
            // entered; every later file gets a ProcessoCancelado result with no log file written.
            bool processoCancelado = false;
            foreach (Arquivo arquivo in arquivos)
            {
                if (processoCancelado)
                {
                    retorno.Add(new TOResultadoValidacao
                    {
                        Arquivo = arquivo,
                        Resultado = ResultadoValidacao.ProcessoCancelado,
                        LogValidacao = GerarCabecalhoLog(arquivo) + "Processo cancelado pelo usuário"
                    });
                }
                else
                {
                    try
                    {
                        // A fresh certificate-based client is created per file and disposed at the
                        // end of the iteration, including the early continue on an inscription
                        // mismatch.
                        using (ClienteValidacaoLVR cliente = new ClienteValidacaoLVR(certificado))
                        {
                            SvcValidarLivro.TOArquivo arq = new SvcValidarLivro.TOArquivo();
                            arq.Cfdf = arquivo.CFDF;
                            arq.PeriodoReferencia = arquivo.PeriodoReferencia;
                            arq.DocumentoIdentificacao = arquivo.CNPJ;

                            arquivo.SimplesNacional = cliente.ValidarSimplesNacional(arq);
                            arquivo.ArquivoBaixado = cliente.VerificarArquivoBaixado(arq);

                            String inscricaoBuscaPNL;
                            String cnpjcpf = "";

                            // Only an exactly empty CNPJ falls back to the CPF for the inscription
                            // check.
                            if (arquivo.CNPJ != string.Empty)
                                cnpjcpf = arquivo.CNPJ;
                            else
                                cnpjcpf = arquivo.CPF;

                            // On a mismatch the file gets an Erros result, its log is written
                            // directly, and the continue skips the PNL lookup and the external
                            // validation; the cancellation flag is left unchanged.
                            if (!ValidarInscricaoCnpf(arquivo.CFDF, cnpjcpf))
                            {
                                string msgInconsistencia = GerarCabecalhoLog(arquivo) + "O número de inscrição no CF/DF e o nº de inscrição no CNPJ informados no arquivo não pertencem ao mesmo contribuinte. Retifique as informações do arquivo para fazer a validação.";
                                retorno.Add(new TOResultadoValidacao
                                {
                                    Arquivo = arquivo,
                                    Resultado = ResultadoValidacao.Erros,
                                    LogValidacao = msgInconsistencia
                                });

                                File.WriteAllText(arquivo.CaminhoENomeLogValidacao, msgInconsistencia);
                                continue;
                            }

                            try
                            {
                                inscricaoBuscaPNL = cliente.ValidarPNL(arquivo.CFDF);
                            }
                            catch (Exception ex)
                            {
                                // The CFDF is added to the message here; the outer catch then
                                // wraps this exception again with the file name and CNPJ.
                                throw new Exception(String.Format("ValidarPNL => Inscrição (CFDF): {0}\n{1}", arquivo.CFDF, ex.Message), ex);
                            }

                            String pathTempXMLPNLCriptografado = System.IO.Path.Combine(HelperEstrutura.DirTemp, Guid.NewGuid() + ".cas");
                            // The PNL lookup result is stored encrypted in a temporary file named
                            // with a new Guid, so files in the same temp folder never collide. It
                            // is deleted once the validation call returns or throws.
                            File.WriteAllBytes(pathTempXMLPNLCriptografado, HelperCriptografia.Criptografar(inscricaoBuscaPNL));

                            TOResultadoValidacao resultadoArquivoRetorno;
                            try
                            {
                                // IndexOf gives the first position equal to this file, so the
                                // third of five files passes 2 and is shown as "arquivo 3 de 5".
                                resultadoArquivoRetorno = ExecutarValidacaoArquivo(arquivo, arquivos.IndexOf(arquivo), arquivos.Count, pathTempXMLPNLCriptografado, certificado);
                            }
                            finally
                            {
                                // Deleta o arquivo temporário do PNL
                                File.Delete(pathTempXMLPNLCriptografado);
                            }

                            // The hash is taken after validation, and the generated name is copied
                            // onto the Arquivo so that later steps on this file see it.
                            resultadoArquivoRetorno.Arquivo.GerarHashDoArquivo();
                            resultadoArquivoRetorno.Arquivo.NomeGeradoParaOArquivo = resultadoArquivoRetorno.NomeGeradoParaOArquivo;

                            if (resultadoArquivoRetorno.Resultado == ResultadoValidacao.Sucesso)
                            {
                                // Caso o arquivo já tenha sido validado é necessário remover
                                if (File.Exists(resultadoArquivoRetorno.Arquivo.CaminhoENomeValidado))
                                {
                                    // File.Copy below is called without overwrite and would throw
                                    // IOException if the target still existed.
                                    File.Delete(resultadoArquivoRetorno.Arquivo.CaminhoENomeValidado);
                                }

                                // Copia o arquivo para a pasta de validados
                                File.Copy(resultadoArquivoRetorno.Arquivo.CaminhoENome, resultadoArquivoRetorno.Arquivo.CaminhoENomeValidado);

                                // Cria o arquivo xml de resumo do livro na pasta de criptografados
                                byte[] arrayDadosXmlCriptografado = HelperCriptografia.Criptografar(resultadoArquivoRetorno.XmlResumoLivro);
                                // The summary XML is encrypted with the same helper used for the
                                // temporary PNL file.
                                File.WriteAllBytes(resultadoArquivoRetorno.Arquivo.CaminhoENomeResumoLivro, arrayDadosXmlCriptografado);

                                arquivo.DataHoraValidacao = resultadoArquivoRetorno.DataHoraValidacao;

                                // The last argument is always true here, since this call sits
                                // inside the success branch.
                                HelperXml.AdicionarArquivoValidadoNoXml(resultadoArquivoRetorno.DataHoraValidacao,
                                                                        resultadoArquivoRetorno.Arquivo.CaminhoENome,
                                                                        resultadoArquivoRetorno.Arquivo.CaminhoENomeValidado,
                                                                        resultadoArquivoRetorno.Arquivo.Hash,
                                                                        resultadoArquivoRetorno.NomeGeradoParaOArquivo,
                                                                        resultadoArquivoRetorno.Resultado == ResultadoValidacao.Sucesso);
                            }

                            // Gera o log no diretório apenas após validar o arquivo, pois o nome do arquivo pode ser alterado
                            File.WriteAllText(resultadoArquivoRetorno.Arquivo.CaminhoENomeLogValidacao, resultadoArquivoRetorno.LogValidacao);

                            // A cancelled result, such as the one returned when memory is too low,
                            // stops validation of every file after this one.
                            processoCancelado = resultadoArquivoRetorno.Resultado == ResultadoValidacao.ProcessoCancelado;

                            retorno.Add(resultadoArquivoRetorno);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure for a file, including the wrapped PNL and validation errors,
                        // is rethrown with the file name, CFDF and CNPJ and ends the loop.
                        throw new Exception(String.Format("Erro validando o arquivo {0} (CFDF: {1} - CNPJ: {2})", arquivo.Nome, arquivo.CFDF, arquivo.CNPJ), ex);
                    }
                }
            }

            return retorno;
        }

        /// <summary>
        /// Left-pads a CPF with 'X' up to 14 characters: an 11-character "12345678901" becomes
        /// "XXX12345678901". A string of 14 or more characters is returned unchanged, since the
        /// loop then never runs.
        /// </summary>
        private static string FormatarCPF(string cpf)
        {
            if (cpf.Length == 14)
                return cpf;

            StringBuilder preenchimento = new StringBuilder();
            for (int inicio = 0, fim = 14 - cpf.Length; inicio < fim; inicio++)
                preenchimento.Append("X");

            return preenchimento.Append(cpf).ToString();
        }

        /// <summary>
        /// Runs the memory check, the offline checks and, only if they all pass, the external DLL;
        /// it then prefixes the log header, reads the server time and builds the generated file
        /// name.
        /// </summary>
        private static TOResultadoValidacao ExecutarValidacaoArquivo(Arquivo arquivo, int indexArquivoAtual, int totalArquivos, string caminhoXmlValidacaoPNL, TOCertificadoDigital certificado)
        {
            // Too little memory yields ProcessoCancelado with the configured message, which also
            // cancels the rest of the batch in the caller; no server time is read in this case.
            if (!ValidarMemoriaRam(arquivo))
            {
                return new TOResultadoValidacao
                {
                    Arquivo = arquivo,
                    XmlResumoLivro = string.Empty,
                    LogValidacao = GerarCabecalhoLog(arquivo) + System.Configuration.ConfigurationManager.AppSettings["MsgMemoriaInsuficiente"],
                    NomeGeradoParaOArquivo = string.Empty,
                    Resultado = ResultadoValidacao.ProcessoCancelado
                };
            }
            else
            {
                // Any failed offline check clears this flag, and the external DLL is then never
                // called.
                bool passouPorChecagemOffline = true;
                // The offline checks append to this same builder, so their messages come before
                // the external validator's log. The header goes in front once the result is known.
                StringBuilder LogRetorno = new StringBuilder();

                // Executa as checagens OFFLINE
                if (arquivo.SimplesNacional)
                {
                    // Field validation runs only for Simples Nacional files; a non-empty message
                    // counts as a failure and goes into the log.
                    string msg = arquivo.ValidarCampos(arquivo);
                    if (msg.Length > 0)
                    {
                        LogRetorno.AppendLine(msg);
                        passouPorChecagemOffline = false;
                    }
                }

                // Caso o ArquivoBaixado seja true significa que o contribuinte possui mais de uma inscrição no CFDF, logo deve ser invalidado com a mensagem de erro pertinente
                if (arquivo.ArquivoBaixado)
                {
                    LogRetorno.AppendLine("--@ ERRO. Arquivo rejeitado em virtude de o contribuinte possuir outra inscrição no cadastro fiscal do Distrito Federal no período a que se refere o arquivo.\n");
                    passouPorChecagemOffline = false;
                }

                string xmlResumoLivroRetorno = null;
                string tipoEmpresa = null;
                XmlNode dadosLivro = null;

                ResultadoValidacao resultadoArquivo;
                // When an offline check failed, the result is Erros, the summary XML stays null
                // and the company type falls back to "00" in the generated name.
                if (passouPorChecagemOffline)
                {
                    StringBuilder xmlComandoValidacao = new StringBuilder();
                    string caminhoArquivoRetorno;
                    // The DLL receives a ".temp" copy next to the original, so the original file
                    // is never handed to it.
                    String caminhoNovoArquivoLivroCopiado = arquivo.CaminhoENome + ".temp";

                    try
                    {
                        // Remove o arquivo temporário para não correr o risco de sobrescrever o arquivo.
                        if (File.Exists(caminhoNovoArquivoLivroCopiado))
                        {
                            File.Delete(caminhoNovoArquivoLivroCopiado);
                        }

                        //Faz cópia do arquivo para temporário
                        File.Copy(arquivo.CaminhoENome, caminhoNovoArquivoLivroCopiado);

                        //Aqui é montado o xml de chamada da DLL de validação
                        xmlComandoValidacao.Append("<Parametros>");
                        // SecurityElement.Escape turns characters such as &, < and quotes into XML
                        // entities, so paths containing them still form valid attribute values.
                        xmlComandoValidacao.AppendFormat("<Parametro id=\"1\" valor=\"{0}\"/>", SecurityElement.Escape(caminhoNovoArquivoLivroCopiado));
                        xmlComandoValidacao.AppendFormat("<Parametro id=\"2\" valor=\"{0}\"/>", SecurityElement.Escape(HelperEstrutura.DirLog));
                        xmlComandoValidacao.AppendFormat("<Parametro id=\"3\" valor=\"{0}\"/>", SecurityElement.Escape(HelperEstrutura.PathArquivoLogValidacao));
                        xmlComandoValidacao.AppendFormat("<Parametro id=\"4\" valor=\"{0}\"/>", SecurityElement.Escape(HelperEstrutura.DirDadosEncrypt));
                        xmlComandoValidacao.AppendFormat("<Parametro id=\"5\" valor=\"{0}\"/>", "Y");
                        xmlComandoValidacao.AppendFormat("<Parametro id=\"6\" valor=\"{0}\"/>", SecurityElement.Escape(HelperEstrutura.DirBin));
                        xmlComandoValidacao.AppendFormat("<Parametro id=\"7\" valor=\"{0}\"/>", HelperXml.DadosConfiguracao.QuantidadeErros);
                        // The position is shown 1-based, which is why one is added to the
                        // zero-based index.
                        xmlComandoValidacao.AppendFormat("<Parametro id=\"8\" valor=\"arquivo {0} de {1}\"/>", indexArquivoAtual + 1, totalArquivos);
                        xmlComandoValidacao.AppendFormat("<Parametro id=\"9\" valor=\"{0}\"/>", SecurityElement.Escape(caminhoXmlValidacaoPNL));
                        xmlComandoValidacao.Append("</Parametros>");

                        // Executa as checagens
                        try
                        {
                            // The DLL returns the outcome and, through the out parameter, the path
                            // of an XML file holding its detailed answer.
                            resultadoArquivo = HelperDLLNaoGerenciada.RealizarValidacao(xmlComandoValidacao.ToString(), out caminhoArquivoRetorno);
                        }
                        catch (Exception ex)
                        {
                            throw new Exception(String.Format("Erro ao realizar validação externa.\n\n{0}", xmlComandoValidacao), ex);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Every failure in this block, including the already wrapped DLL error,
                        // gets the "Erro 10001" prefix; the finally below removes the temporary
                        // copy either way.
                        throw new Exception("Erro 10001 - " + ex.Message, ex);
                    }
                    finally
                    {
                        //Deleta o arquivo temporário da cópia do arquivo
                        if (File.Exists(caminhoNovoArquivoLivroCopiado))
                        {
                            File.Delete(caminhoNovoArquivoLivroCopiado);
                        }
                    }

                    XmlDocument xmlRetorno = new XmlDocument();
                    try
                    {
                        //--@aqui identifica o que foi retornado da classe da dll externa e coloca em Xml
                        xmlRetorno.Load(new StringReader(File.ReadAllText(caminhoArquivoRetorno)));
                    }
                    catch (Exception ex)
                    {
                        throw new Exception("Erro 10002", ex);
                    }
                    finally
                    {
                        // deleta o arquivo do xml de retorno
                        if (File.Exists(caminhoArquivoRetorno))
                        {
                            File.Delete(caminhoArquivoRetorno);
                        }
                    }

                    // The XmlNodeList indexer yields null when there is no DadosLivro element, and
                    // the null-conditional chain below then gives the company type "00".
                    dadosLivro = xmlRetorno.GetElementsByTagName("DadosLivro")[0];

                    tipoEmpresa = dadosLivro?.SelectSingleNode("TipoEmpresa")?.InnerText ?? "00";

                    // The answer must contain a Retorno element, because NoRetorno is used below
                    // without a null check.
                    XmlNode NoRetorno = xmlRetorno.GetElementsByTagName("Retorno")[0];
                    // Removendo mensagens de retorno para compor o xml de resumo
                    xmlResumoLivroRetorno = xmlRetorno.InnerXml.Replace(NoRetorno.OuterXml, "");
                    // The DLL log follows any offline messages; a missing LogRetorno element
                    // appends just an empty line.
                    LogRetorno.AppendLine(NoRetorno.SelectSingleNode("./LogRetorno")?.InnerText);
                }
                else
                {
                    resultadoArquivo = ResultadoValidacao.Erros;
                }

                // This flag is set before the header is built, so the header's status line
                // reflects the result.
                arquivo.ValidadoComSucesso = resultadoArquivo == ResultadoValidacao.Sucesso;
                // Inserting at position zero puts the header in front of both the offline messages
                // and the DLL log.
                LogRetorno.Insert(0, GerarCabecalhoLog(arquivo).ToString());

                DateTime dataHoraServidor;

                // One server time is read and used for both the generated name and
                // DataHoraValidacao, so the two always agree.
                using (ClienteValidacaoLVR cliente = new ClienteValidacaoLVR(certificado))
                {
                    dataHoraServidor = cliente.PegarHoraServidorSEF();
                }

                // The name is "LFE" followed by the CFDF, the certificate's CNPJ or padded CPF,
                // the period without slashes, the company type and an 18-digit timestamp; a null
                // period contributes "00000000".
                string NomeGeradoParaOArquivo = "LFE";
                try
                {
                    NomeGeradoParaOArquivo += arquivo.CFDF;                                                                    // Inscrição estadual
                    // The certificate, not the file, decides which document goes into the name:
                    // its CNPJ when it is an e-CNPJ, otherwise its CPF padded to 14 characters.
                    NomeGeradoParaOArquivo += certificado.isECnpj(certificado.X509) ? certificado.cnpj : FormatarCPF(certificado.CPF);       // CNPJ ou CPF do contribuinte que realizou validação
                    NomeGeradoParaOArquivo += arquivo.PeriodoReferencia?.Replace("/", "") ?? "00000000";                       // Período de referência sem barra
                    NomeGeradoParaOArquivo += tipoEmpresa ?? "00";                                                              // Tipo de empresa ou 00 se não for identificado
                    NomeGeradoParaOArquivo += dataHoraServidor.ToString("yyyyMMddHHmmssffff");                              // Data e hora do servidor no momento da validação
                }
                catch (Exception ex)
                {
                    // All inputs to the name are joined with "|" into the message so a failure can
                    // be traced; nulls become empty strings.
                    throw new Exception(String.Format("Erro 10003\n{0}", String.Join("|", "Parametros: ", arquivo.CFDF ?? "", certificado.cnpj ?? "", certificado.CPF ?? "", arquivo.PeriodoReferencia ?? "", (dadosLivro ?? new object()).ToString(), dataHoraServidor.ToString("yyyyMMddHHmmssffff"))), ex);
                }

                // DataHoraValidacao uses the dd/MM/yyyy HH:mm:ss format, unlike the compact
                // timestamp in the generated name.
                return new TOResultadoValidacao
                {
                    Arquivo = arquivo,
                    XmlResumoLivro = xmlResumoLivroRetorno,
                    LogValidacao = LogRetorno.ToString(),
                    NomeGeradoParaOArquivo = NomeGeradoParaOArquivo,
                    Resultado = resultadoArquivo,
                    DataHoraValidacao = dataHoraServidor.ToString("dd/MM/yyyy HH:mm:ss"),
                    DiretorioLocal = arquivo.CaminhoENome
                };
            }
        }

        /// <summary>
        /// The status line reads ValidadoComSucesso at call time, so headers built before
        /// validation, as in the cancelled and mismatch results, show the flag's current value.
        /// </summary>
        private static StringBuilder GerarCabecalhoLog(Arquivo arquivo)
        {
            StringBuilder stbLog = new StringBuilder();

            stbLog.AppendLine("arquivo: " + arquivo.CaminhoENome);
            stbLog.AppendLine();

            stbLog.AppendLine("CFDF: " + arquivo.CFDF);
            stbLog.AppendLine("Tipo do Livro: " + arquivo.TipoLivro);
            stbLog.AppendLine("Período: " + arquivo.PeriodoReferencia);
            stbLog.AppendLine("Nome da Empresa: " + arquivo.NomeEmpresa);
            stbLog.AppendLine(arquivo.ValidadoComSucesso ? "Status: arquivo Validado" : "Status: arquivo Não Validado");
            stbLog.AppendLine();

            return stbLog;
        }

        /// <summary>
        /// Returns false only when the file's size in MB is at least the available memory in MB; a
        /// missing counter category or any exception returns true.
        /// </summary>
        public static bool ValidarMemoriaRam(Arquivo arquivo)
        {
            try
            {
                // Mono has no "Memory" category and reads 0 from it instead of throwing.
                if (!PerformanceCounterCategory.Exists("Memory"))
                    return true;

                using (PerformanceCounter ramCounter = new PerformanceCounter("Memory", "Available MBytes"))
                {
                    // Integer division floors the size, so a 1.9 MB file counts as 1 and anything
                    // under 1 MB counts as 0, which passes whenever available memory is above
                    // zero.
                    int tamanhoArquivoEmMegas = Convert.ToInt32(new FileInfo(arquivo.CaminhoENome).Length / 1024 / 1024);
                    return tamanhoArquivoEmMegas < ramCounter.NextValue();
                }
            }
            catch (Exception)
            {
                return true;
            }
        }
    }
}
