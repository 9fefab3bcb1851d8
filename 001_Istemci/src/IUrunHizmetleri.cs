/*
 * Declares a WCF REST contract for a product service, where each operation maps to an HTTP URI so
 * that a channel turns method calls into web requests.
 */
using System.Data;
using System.ServiceModel;
using System.ServiceModel.Web;

namespace Istemci
{
    [ServiceContract]
    public interface IUrunHizmetleri
    {
        [WebGet(UriTemplate = "urunler/{altkategoriId}")]
        [OperationContract]
        DataSet UrunListesi(string altKategoriId);

        /// <summary>
        /// With no UriTemplate, the request goes to UrunCek with urunId passed as a query
        /// parameter.
        /// </summary>
        [WebGet]
        [OperationContract]
        Urun UrunCek(int urunId);

        [OperationContract]
        [WebInvoke(UriTemplate = "guncelle?sinifi={sinifi}&altKategori={altKategoriId}")]
        void UrunGuncelle(string sinifi, int altKategoriId);


        [WebGet(UriTemplate = "toplamaIslemi?sayi1={x}&sayi2={y}")]
        [OperationContract]
        int Toplam(int x, int y);

        [OperationContract]
        [WebGet(UriTemplate = "toplam?kategori={altKategoriId}")]
        double ToplamFiyat(int altKategoriId);
    }
}
