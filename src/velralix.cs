/*
 * Manages a license key kept in application settings. Generate_KEY creates and stores the key
 * once. Ative_Key and Get_Data_Key append it to url_api, request that address and parse the JSON
 * reply, and the ads setting records whether the reply marked the license as released.
 * Get_Data_Key must run before Get_Data, because it fills the jsonObject field that Get_Data
 * reads. Errors are shown to the user in message boxes rather than thrown.
 */
using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json.Linq;

namespace velralix
{
    public class velralix
    {
        /// <summary>
        /// The key is appended directly to this text, so any address passed to Set_URL_API must end
        /// where the key value begins.
        /// </summary>
        private string url_api;
        /// <summary>
        /// Holds the last reply parsed by Get_Data_Key and stays null until that call succeeds,
        /// which makes Get_Data return its default text.
        /// </summary>
        private JObject jsonObject;

        public velralix()
        {
            url_api = "https://license-server.example/painel/api/validar_licenca.php?codigo_ativacao=";
        }


        public object Generate_KEY()
        {
            // Runs only when no key is stored, so an existing key is never replaced.
            if (string.IsNullOrEmpty(My.MySettingsProperty.Settings.chave))
            {
                var _rand = RandomNumberGenerator.Create();
                // Five values from ProximoNumero, each 0 to 99998, joined with dashes and followed
                // by the current time as text, for example "123-98001-7-5500-42-" and then the
                // date; only the hash of this string is kept.
                string chave = Convert.ToString(ProximoNumero(_rand, 99999)) + "-" + Convert.ToString(ProximoNumero(_rand, 99999)) + "-" + Convert.ToString(ProximoNumero(_rand, 99999)) + "-" + Convert.ToString(ProximoNumero(_rand, 99999)) + "-" + Convert.ToString(ProximoNumero(_rand, 99999)) + "-" + Conversions.ToString(DateTime.Now);
                SHA1CryptoServiceProvider sha1ccp = new SHA1CryptoServiceProvider();
                byte[] hash = Encoding.ASCII.GetBytes(chave);
                hash = sha1ccp.ComputeHash(hash);

                string chave_sha1 = "";
                // Two lowercase hex digits per byte turn the 20-byte SHA-1 hash into a
                // 40-character key.
                foreach (byte b in hash)
                    chave_sha1 += b.ToString("x2");
                My.MySettingsProperty.Settings.chave = chave_sha1;
                My.MySettingsProperty.Settings.Save();
                My.MySettingsProperty.Settings.Reload();
            }

            return null;
        }

        private static int ProximoNumero(RandomNumberGenerator rng, int maximo)
        {
            byte[] bytes = new byte[4];
            rng.GetBytes(bytes);
            // Reduces a random unsigned 32-bit value modulo maximo, giving 0 to maximo - 1; a
            // maximo of zero throws.
            return (int)(BitConverter.ToUInt32(bytes, 0) % (uint)maximo);
        }

        public object Set_URL_API(string url)
        {
            url_api = url;
            return null;
        }

        public object Get_Key()
        {
            return My.MySettingsProperty.Settings.chave;
        }

        public object Ative_Key()
        {
            // Clears the released flag before the request, so a failure or a refusal leaves ads
            // false.
            My.MySettingsProperty.Settings.ads = false;
            My.MySettingsProperty.Settings.Save();
            My.MySettingsProperty.Settings.Reload();
            string responseFromServer;
            HttpWebRequest request;
            HttpWebResponse response = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(url_api + My.MySettingsProperty.Settings.chave);
                response = (HttpWebResponse)request.GetResponse();
                StreamReader sr = new StreamReader(response.GetResponseStream());
                responseFromServer = sr.ReadToEnd();
                JObject resposta = JObject.Parse(responseFromServer);
                // A missing codigo token makes SelectToken return null, so ToString throws into
                // the catch below.
                string result_valor = resposta.SelectToken("codigo").ToString();
                // codigo 0 is shown as information and may release the license, 1 is shown as a
                // warning, and any other value shows nothing.
                if (result_valor == "0")
                {
                    // The liberado text goes through Conversions.ToBoolean, so values such as
                    // "true" or "1" count as released.
                    if (Conversions.ToBoolean(resposta.SelectToken("liberado").ToString()))
                    {
                        My.MySettingsProperty.Settings.ads = true;
                        My.MySettingsProperty.Settings.Save();
                        My.MySettingsProperty.Settings.Reload();
                    }

                    Interaction.MsgBox(resposta.SelectToken("mensagem").ToString(), MsgBoxStyle.Information, "Sistema de Licença");
                }
                else if (result_valor == "1")
                    Interaction.MsgBox(resposta.SelectToken("mensagem").ToString(), MsgBoxStyle.Exclamation, "Sistema de Licença");
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Sistema de Licença");
            }

            return null;
        }

        public object Get_Status_KEY()
        {
            return My.MySettingsProperty.Settings.ads;
        }

        public object Get_Data_Key()
        {
            string responseFromServer;
            HttpWebRequest request;
            HttpWebResponse response = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(url_api + My.MySettingsProperty.Settings.chave);
                response = (HttpWebResponse)request.GetResponse();
                StreamReader sr = new StreamReader(response.GetResponseStream());
                responseFromServer = sr.ReadToEnd();
                // Stored on the instance so later Get_Data calls read this same reply.
                this.jsonObject = JObject.Parse(responseFromServer);
                try
                {
                    // Unlike Ative_Key, this only ever sets ads to true; a reply without liberado
                    // is ignored by the inner catch, leaving ads as it was.
                    if (Conversions.ToBoolean(jsonObject.SelectToken("liberado").ToString()))
                    {
                        My.MySettingsProperty.Settings.ads = true;
                        My.MySettingsProperty.Settings.Save();
                        My.MySettingsProperty.Settings.Reload();
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message, MsgBoxStyle.Critical, "Sistema de Licença");
            }

            return null;
        }

        public object Get_Data(string dado)
        {
            object result;
            try
            {
                // Returns the text at a JSON path such as "mensagem"; a null jsonObject or a
                // missing token throws and yields the default text.
                result = jsonObject.SelectToken(dado).ToString();
            }
            catch (Exception)
            {
                result = "Não indentificado";
            }

            return result;
        }
    }
}
