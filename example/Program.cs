/*
 * Runs the license flow against the API URL given as the first argument: it makes a key, activates
 * it, fetches its data and prints the results.
 */
using System;

namespace exemplo
{
    class Program
    {
        static void Main(string[] args)
        {
            var licenca = new velralix.velralix();
            licenca.Set_URL_API(args[0]);
            licenca.Generate_KEY();
            Console.WriteLine("Chave: " + licenca.Get_Key());
            licenca.Ative_Key();
            Console.WriteLine("Liberada: " + licenca.Get_Status_KEY());
            licenca.Get_Data_Key();
            Console.WriteLine("Mensagem: " + licenca.Get_Data("mensagem"));
        }
    }
}
