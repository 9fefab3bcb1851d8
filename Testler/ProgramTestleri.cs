/*
 * Runs the built console programs as child processes and checks what they print and what the
 * service inside Sunucu answers over HTTP. Sunucuyla is the shared harness: it starts Sunucu,
 * waits for its first line, hands a WebClient to the test body, then sends Enter and collects the
 * remaining output, even when the body throws. Fiyatlar reads prices from urunler/1, and
 * FiyatlarArtar compares them before and after an update, whether that update is a direct request
 * or a run of Istemci.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace Testler
{
    // Starts the built programs under mono, as a user would. Sunucu listens on port 60001, so the
    // tests run one at a time, each with a Sunucu of its own, against the SQL Server stand-in.
    public class ProgramTestleri
    {
        /// <summary>
        /// Resolves the program against the test's base directory and runs it under mono with stdin
        /// and stdout redirected, so a test can type into it and read its output as UTF-8.
        /// </summary>
        static Process Baslat(string program)
        {
            var bilgi = new ProcessStartInfo("mono", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, program))
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                StandardOutputEncoding = Encoding.UTF8
            };
            // Gives the child a UTF-8 locale so its console writes in the same encoding
            // StandardOutputEncoding reads; the expected texts contain letters such as ı, ş and ğ.
            bilgi.EnvironmentVariables["LANG"] = "C.UTF-8";
            return Process.Start(bilgi);
        }

        // Runs islem while Sunucu is open, then presses Enter; returns what Sunucu printed.
        static string Sunucuyla(Action<WebClient> islem)
        {
            using (var sunucu = Baslat("Sunucu.exe"))
            {
                // ReadLine blocks until Sunucu prints its first line, so no request is sent before
                // the service reports it is open; "\n" puts back the line ending ReadLine strips.
                string cikti = sunucu.StandardOutput.ReadLine() + "\n";
                try
                {
                    Assert.Equal("Servis açık\n", cikti);
                    islem(new WebClient { BaseAddress = "http://localhost:60001/", Encoding = Encoding.UTF8 });
                }
                finally
                {
                    // Sent in finally so Sunucu gets Enter and exits even after a failed check;
                    // otherwise it would keep port 60001 and the next test could not start its
                    // own.
                    sunucu.StandardInput.WriteLine();
                    // ReadToEnd returns only once Sunucu closes its output, so cikti holds
                    // everything printed up to shutdown.
                    cikti += sunucu.StandardOutput.ReadToEnd();
                    sunucu.WaitForExit();
                }
                return cikti;
            }
        }

        static XElement Al(WebClient istemci, string adres)
        {
            return XElement.Parse(istemci.DownloadString(adres));
        }

        static Dictionary<int, decimal> Fiyatlar(WebClient istemci)
        {
            // Each Table element is one row; ToDictionary throws if a productid appears twice.
            return Al(istemci, "urunler/1").Descendants("Table")
                .ToDictionary(satir => (int)satir.Element("productid"), satir => (decimal)satir.Element("listprice"));
        }

        // Subcategory 1's products of class M (1 and 2) gain 1; product 3, of class H, stays.
        static void FiyatlarArtar(WebClient istemci, Action guncelle)
        {
            var once = Fiyatlar(istemci);
            guncelle();
            var sonra = Fiyatlar(istemci);
            // With prices 10, 20 and 30 before the update, the expected prices afterwards are 11,
            // 21 and 30.
            Assert.Equal(new[] { once[1] + 1, once[2] + 1, once[3] }, new[] { sonra[1], sonra[2], sonra[3] });
        }

        [Fact]
        public void YardimciTiplerSablonlariEslerVeListeler()
        {
            using (var program = Baslat("YardimciTipler.exe"))
            {
                // ReadToEnd waits for the program to finish, so the whole printout is compared at
                // once.
                Assert.Equal(
                    "Match geçerlidir\n" +
                    "IlceBazli : \t satislar/{Sehir}/{Ilce}\n" +
                    "SatisBazli : \t satislar/{Sehir}/{Ilce}?tarih={SatisTarihi}\n" +
                    "YetkiliBazlı : \t satislar/{Sehir}/{Ilce}?yetkili={Yetkili}\n" +
                    "TumSatislar : \t satislar/*\n",
                    program.StandardOutput.ReadToEnd());
            }
        }

        [Fact]
        public void SunucuAcilirToplarVeEnterIleKapanir()
        {
            string cikti = Sunucuyla(istemci =>
            {
                Assert.Equal(42, (int)Al(istemci, "toplamaIslemi?sayi1=2&sayi2=40"));
                // 2147483647 + 1 must come back as int.MinValue, so the service adds without
                // overflow checking.
                Assert.Equal(int.MinValue, (int)Al(istemci, "toplamaIslemi?sayi1=2147483647&sayi2=1"));
            });
            Assert.Equal("Servis açık\nKapatmak için bir tuşa basın\nServis kapatıldı\n", cikti);
        }

        [Fact]
        public void UrunListesiAltKategorininUrunleriniDoner()
        {
            Sunucuyla(istemci =>
            {
                Assert.Equal(new[] { 1, 2, 3 }, Fiyatlar(istemci).Keys.OrderBy(id => id));
                // The id is a string that the server converts to the column's type: abc fails.
                var hata = Assert.Throws<WebException>(() => istemci.DownloadString("urunler/abc"));
                // The failure reaches the client as HTTP 500, which WebClient raises as a
                // WebException.
                Assert.Equal(HttpStatusCode.InternalServerError, ((HttpWebResponse)hata.Response).StatusCode);
            });
        }

        [Fact]
        public void UrunCekUrunuYaDaNilDoner()
        {
            Sunucuyla(istemci =>
            {
                XNamespace ad = "http://schemas.datacontract.org/2004/07/UrunLib";
                var urun = Al(istemci, "UrunCek?urunId=3");
                Assert.Equal(new object[] { 3, "Dağ Bisikleti Siyah", 80.0 },
                    new object[] { (int)urun.Element(ad + "Id"), (string)urun.Element(ad + "Name"), (double)urun.Element(ad + "ListPrice") });
                // An unknown id does not give an HTTP error; the reply is an element marked
                // xsi:nil="true".
                Assert.Equal("true", (string)Al(istemci, "UrunCek?urunId=99").Attribute(XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance") + "nil"));
                // Istemci's own copy of the contract reads the same reply.
                using (var fabrika = new WebChannelFactory<Istemci.IUrunHizmetleri>(new WebHttpBinding(), new Uri("http://localhost:60001")))
                    Assert.Equal(80.0, fabrika.CreateChannel().UrunCek(3).ListPrice);
            });
        }

        [Fact]
        public void ToplamFiyatAltKategorininFiyatlariniToplar()
        {
            Sunucuyla(istemci =>
            {
                // Both sides are read from the same data, so the total must equal the sum of the
                // prices listed for subcategory 1.
                Assert.Equal((double)Fiyatlar(istemci).Values.Sum(), (double)Al(istemci, "toplam?kategori=1"));
                // A subcategory with no products sums to 0 rather than nil or an error.
                Assert.Equal(0.0, (double)Al(istemci, "toplam?kategori=7"));
            });
        }

        [Fact]
        public void UrunGuncelleEslesenFiyatlariArtirir()
        {
            Sunucuyla(istemci => FiyatlarArtar(istemci, () =>
            {
                // The request is sent as XML with a body that carries no data; only the query
                // string selects the products.
                istemci.Headers[HttpRequestHeader.ContentType] = "application/xml";
                istemci.UploadString("guncelle?sinifi=M&altKategori=1", "<bos/>");
            }));
        }

        [Fact]
        public void IstemciUrunGuncelleyiCagirir()
        {
            Sunucuyla(istemci => FiyatlarArtar(istemci, () =>
            {
                using (var program = Baslat("Istemci.exe"))
                {
                    // Istemci waits for Enter before it finishes; an exit code of 0 is required
                    // before the prices are read again.
                    program.StandardInput.WriteLine();
                    program.WaitForExit();
                    Assert.Equal(0, program.ExitCode);
                }
            }));
        }
    }
}
