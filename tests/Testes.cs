/*
 * Runs velralix license calls against a local Python license server and against a dead port,
 * checking keys, data and dialogs. xUnit builds a new Testes for each test, so each test gets its
 * own server process, started in the constructor and killed in Dispose. Dialogo catches the
 * message boxes the calls raise, so tests neither block on nor miss them.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace velralix.Tests
{
    public class Testes : IDisposable
    {
        private Process servidor;
        private string url_api;

        public Testes()
        {
            // The server is given port 0. The first line it writes to stdout is read below as its
            // port, so ReadLine waits until the server reports that port.
            servidor = Process.Start(new ProcessStartInfo("python3", "servidor_licenca.py 0") { UseShellExecute = false, RedirectStandardOutput = true, WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory });
            url_api = "http://127.0.0.1:" + servidor.StandardOutput.ReadLine() + "/painel/api/validar_licenca.php?codigo_ativacao=";
        }

        public void Dispose()
        {
            servidor.Kill();
        }

        // Runs the call and closes the dialog it shows; gives its title, text and icon, or null when none showed.
        private static string[] Dialogo(Action chamada)
        {
            string[] visto = null;
            // A Windows Forms timer ticks on this thread's message loop. MessageBox.Show pumps
            // that loop while it is modal, so ticks fire during the call and can close the dialog.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms)
                    if (form.GetType().Name == "MessageBoxForm")
                    {
                        var campos = BindingFlags.NonPublic | BindingFlags.Instance;
                        // The dialog class and its private fields msgbox_text and alert_type are
                        // found by name through reflection. alert_type gives the icon's enum name,
                        // such as Information or Warning.
                        visto = new[] { form.Text, (string)form.GetType().GetField("msgbox_text", campos).GetValue(form), form.GetType().GetField("alert_type", campos).GetValue(form).ToString() };
                        form.Close();
                        timer.Stop();
                        return;
                    }
            };
            timer.Start();
            chamada();
            // If no dialog showed, the timer was never stopped. Disposing it ends the ticks, and
            // visto stays null.
            timer.Dispose();
            return visto;
        }

        // An API address on a loopback port where nothing listens.
        private static string UrlSemServidor()
        {
            // Port 0 makes the OS pick a free port. Stopping the listener leaves nothing listening
            // there, so connections to it are refused.
            var escuta = new TcpListener(IPAddress.Loopback, 0);
            escuta.Start();
            int porta = ((IPEndPoint)escuta.LocalEndpoint).Port;
            escuta.Stop();
            return "http://127.0.0.1:" + porta + "/?codigo_ativacao=";
        }

        [Fact]
        public void Chave()
        {
            var licenca = new velralix();
            licenca.Generate_KEY();
            string chave = (string)licenca.Get_Key();
            Assert.Matches("^[0-9a-f]{40}$", chave);
            // A second Generate_KEY must keep the first key rather than make a new one.
            licenca.Generate_KEY();
            Assert.Equal(chave, licenca.Get_Key());
        }

        [Fact]
        public void Ativacao()
        {
            var licenca = new velralix();
            licenca.Set_URL_API(url_api);
            licenca.Generate_KEY();
            string[] visto = Dialogo(() => licenca.Ative_Key());
            Assert.Equal("Sistema de Licença", visto[0]);
            Assert.Equal("A licença da chave " + licenca.Get_Key() + " não está liberada.", visto[1]);
            Assert.Equal("Information", visto[2]);
            Assert.False((bool)licenca.Get_Status_KEY());
        }

        [Fact]
        public void Ativacao_erros()
        {
            var licenca = new velralix();
            // Appending x to the activation code makes the server reject it, which shows a Warning
            // dialog.
            licenca.Set_URL_API(url_api.Replace("codigo_ativacao=", "codigo_ativacao=x"));
            Assert.Equal(new[] { "Sistema de Licença", "Código de ativação inválido.", "Warning" }, Dialogo(() => licenca.Ative_Key()));
            licenca.Set_URL_API(UrlSemServidor());
            string[] visto = Dialogo(() => licenca.Ative_Key());
            Assert.Contains("refused", visto[1]);
            Assert.Equal("Error", visto[2]);
        }

        [Fact]
        public void Dados()
        {
            var licenca = new velralix();
            licenca.Set_URL_API(url_api);
            licenca.Generate_KEY();
            licenca.Get_Data_Key();
            Assert.Contains((string)licenca.Get_Key(), (string)licenca.Get_Data("mensagem"));
            Assert.Equal(licenca.Get_Key(), licenca.Get_Data("chave"));
            // A field the response lacks reads as "Não indentificado".
            Assert.Equal("Não indentificado", licenca.Get_Data("validade"));
        }

        [Fact]
        public void Dados_sem_resposta()
        {
            var licenca = new velralix();
            licenca.Set_URL_API(UrlSemServidor());
            Assert.Equal("Error", Dialogo(() => licenca.Get_Data_Key())[2]);
            Assert.Equal("Não indentificado", licenca.Get_Data("mensagem"));
        }
    }
}
