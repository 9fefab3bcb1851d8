/*
 * Shows how WCF's UriTemplate helpers build and recognise URIs from one template. It fills the
 * template's variables by position and by name, then tests an incoming URI against it. Finally it
 * registers several templates with labels in a UriTemplateTable and prints them.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Web;
using System.Collections.Specialized;

namespace YardimciTipler
{
    class Program
    {
        static void Main(string[] args)
        {
            // BindByPosition fills the variables in the order they appear: sehirAdi, then ilceAdi,
            // then satisTarihi. The string array therefore needs exactly three values.
            UriTemplate template = new UriTemplate("satislar/{sehirAdi}/{ilceAdi}?tarih={satisTarihi}");
            
            Uri baseUri = new Uri("http://localhost");
            // Değerler sırasına göre
            Uri adrsBilgisi = template.BindByPosition(baseUri, new string[]{"Istanbul","Kadıköy","2007"});
            
            // Değerler anahtar kelimelere göre
            // Anahtar kelimeler sehirAdi, ilceAdi ve satisTarihi dir
            NameValueCollection templateParameters = new NameValueCollection();
            // BindByName looks each value up by the variable name declared in the template, so
            // these keys must match those names.
            templateParameters.Add("sehirAdi","Ankara");
            templateParameters.Add("ilceAdi", "Esenboğa");
            templateParameters.Add("satisTarihi", "2007");
            Uri benimAdresim = template.BindByName(new Uri("http://www.ornek-site.example/servisler"), templateParameters);

            // Verilen URI nın template ile uygunluğu sorgulanır.
            Uri gelenURI = new Uri("http://localhost/satislar/Istanbul/Besiktas?tarih=2008");
            // Match returns null when the URI does not fit. For a fit, Besiktas binds to ilceAdi
            // and 2008 to satisTarihi.
            UriTemplateMatch templateMatch = template.Match(new Uri("http://localhost/"), gelenURI);
            if (templateMatch != null)
                Console.WriteLine("Match geçerlidir");

            // Verilen URL değerine göre en uygun template i bulmak için...
            UriTemplateTable templateTablosu = new UriTemplateTable(new Uri("http://localhost"));
            
            // Each template carries a label object, which a table match returns as its Data.
            templateTablosu.KeyValuePairs.Add(new KeyValuePair<UriTemplate, object>(new UriTemplate("satislar/{Sehir}/{Ilce}"), "IlceBazli"));
            templateTablosu.KeyValuePairs.Add(new KeyValuePair<UriTemplate, object>(new UriTemplate("satislar/{Sehir}/{Ilce}?tarih={SatisTarihi}"), "SatisBazli"));
            templateTablosu.KeyValuePairs.Add(new KeyValuePair<UriTemplate, object>(new UriTemplate("satislar/{Sehir}/{Ilce}?yetkili={Yetkili}"), "YetkiliBazlı"));
            // The wildcard accepts any remaining path segments under satislar.
            templateTablosu.KeyValuePairs.Add(new KeyValuePair<UriTemplate, object>(new UriTemplate("satislar/*"), "TumSatislar"));
            
            // Each line prints the label, then the template text.
            foreach (KeyValuePair<UriTemplate, object> kvp in templateTablosu.KeyValuePairs)
                Console.WriteLine("{0} : \t {1}", kvp.Value, kvp.Key);
        }
    }
}
