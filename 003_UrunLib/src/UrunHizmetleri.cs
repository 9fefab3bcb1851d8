/*
 * A WCF service answers web requests about products in a SQL Server product table. The interface
 * maps each operation to a web verb and URI template, and the class carries out the calls. Each
 * database call opens its own connection inside a using block, binds its values as SQL parameters
 * and returns a DataSet, an Urun, a summed price or nothing. The connection string field is the
 * only state the calls share.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Runtime.Serialization;
using System.Data;
using System.Data.SqlClient;
namespace UrunLib
{
    public class UrunHizmetleri : IUrunHizmetleri
    {
        /// <summary>
        /// Integrated security makes the service's process identity log in to the database.
        /// </summary>
        private string conStr = "data source=.;database=AdventureWorks;integrated security=SSPI" ;

        public DataSet UrunListesi(string altKategoriId)
        {
            DataSet ds = null;
            using(SqlConnection con = new SqlConnection(conStr))
            {
                SqlCommand cmd = new SqlCommand("Select ProductId,Name,ListPrice,ProductSubCategoryId,Class,SellStartDate From Production.Product Where ProductSubCategoryId=@SubCatId", con);
                cmd.Parameters.AddWithValue("@SubCatId", altKategoriId);
                // Fill opens and closes the connection itself, so no Open call is needed. If no
                // rows match, the DataSet holds an empty table.
                SqlDataAdapter da = new SqlDataAdapter(cmd);
                ds = new DataSet();
                da.Fill(ds);

            }
            return ds;
        }

        public Urun UrunCek(int urunId)
        {
            Urun urun = null;
            using (SqlConnection con = new SqlConnection(conStr))
            {
                SqlCommand cmd = new SqlCommand("Select ProductId,Name,ListPrice From Production.Product Where ProductId=@PrdId", con);
                cmd.Parameters.AddWithValue("@PrdId", urunId);
                con.Open();
                SqlDataReader rdr = cmd.ExecuteReader();

                // Only the first row is read. If no row matches, null is returned. Id comes from
                // the argument, not from the reader.
                if( rdr.Read())
                {
                    urun = new Urun();
                    urun.Id = urunId;
                    urun.Name = rdr["Name"].ToString();
                    urun.ListPrice = Convert.ToDouble(rdr["ListPrice"]);
                }
                rdr.Close();
             }
            return urun;
        }



        public void UrunGuncelle(string sinifi, int altKategoriId)
        {
            using (SqlConnection con = new SqlConnection(conStr))
            {
                // Raises ListPrice by one for every product matching both values. The affected row
                // count is discarded.
                SqlCommand cmd = new SqlCommand("Update Production.Product Set ListPrice=ListPrice+1 Where Class=@Class and ProductSubCategoryId=@SubCatId", con);
                cmd.Parameters.AddWithValue("@Class", sinifi);
                cmd.Parameters.AddWithValue("@SubCatId", altKategoriId);
                con.Open();
                cmd.ExecuteNonQuery();
             }
        }

        public int Toplam(int x, int y)
        {
            return x + y;
        }

        public double ToplamFiyat(int altKategoriId)
        {
            double toplamFiyat = 0;
            using (SqlConnection con = new SqlConnection(conStr))
            {
                SqlCommand cmd = new SqlCommand("Select Sum(ListPrice) From Production.Product Where ProductSubCategoryId=@SubCatId", con);
                cmd.Parameters.AddWithValue("@SubCatId", altKategoriId);
                con.Open();
                object sonuc = cmd.ExecuteScalar();
                // SUM over no rows returns NULL, which arrives as DBNull. An empty subcategory
                // therefore yields 0.
                if (sonuc != null && sonuc != DBNull.Value)
                    toplamFiyat = Convert.ToDouble(sonuc);
            }
            return toplamFiyat;
        }
    }

    [DataContract]
    public class Urun
    {
        [DataMember]
        public int Id;
        [DataMember]
        public string Name;
        [DataMember]
        public Double ListPrice;
    }

    [ServiceContract]
    public interface IUrunHizmetleri
    {
        [OperationContract]
        [WebGet(UriTemplate = "urunler/{altkategoriId}")]
        DataSet UrunListesi(string altKategoriId);

        [OperationContract]
        [WebGet]
        Urun UrunCek(int urunId);


        [OperationContract]
        [WebInvoke(UriTemplate = "guncelle?sinifi={sinifi}&altKategori={altKategoriId}")]
        void UrunGuncelle(string sinifi, int altKategoriId);

        [OperationContract]
        [WebGet(UriTemplate = "toplamaIslemi?sayi1={x}&sayi2={y}")]
        int Toplam(int x, int y);

        [OperationContract]
        [WebGet(UriTemplate = "toplam?kategori={altKategoriId}")]
        double ToplamFiyat(int altKategoriId);

    }
}
