/*
 * Hosts UrunHizmetleri as a web-style WCF service at localhost port 60001, keeping it open until
 * console input arrives, then closing it.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using UrunLib;

namespace Sunucu
{
    class Program
    {
        static void Main(string[] args)
        {
            Uri baseAdress = new Uri("http://localhost:60001/");
            WebServiceHost host = new WebServiceHost(typeof(UrunHizmetleri),baseAdress);
            // The empty relative address puts the endpoint at the base URI itself.
            host.AddServiceEndpoint(typeof(IUrunHizmetleri), new WebHttpBinding(),"");
            // The handlers are attached before Open and Close so both messages print.
            host.Opened += (object sender, EventArgs e)=>{Console.WriteLine("Servis açık");};
            host.Closed += (object sender, EventArgs e) => { Console.WriteLine("Servis kapatıldı"); };
            host.Open();
            Console.WriteLine("Kapatmak için bir tuşa basın");
            // ReadLine blocks until Enter is pressed.
            Console.ReadLine();
            host.Close();
        }

    }
}
