/*
 * A console client opens a web channel to the product service on localhost port 60001 and sends
 * one update request.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
namespace Istemci
{
    class Program
    {
        static void Main(string[] args)
        {
            Console.WriteLine("Başlatmak için bir tuşa basın");
            Console.ReadLine();

            using (var factory = new WebChannelFactory<IUrunHizmetleri>(new Uri("http://localhost:60001")))
            {
                var kanal = factory.CreateChannel();
                // Issues a POST to guncelle?sinifi=M&altKategori=1.
                kanal.UrunGuncelle("M", 1);


            }

        }
    }
}
