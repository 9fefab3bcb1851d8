/*
 * Holds a product record returned by the service; its fields deserialize only when the sender uses
 * the same contract namespace.
 */
using System.Runtime.Serialization;

namespace Istemci
{
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/UrunLib")]
    public class Urun
    {
        [DataMember]
        public int Id;
        [DataMember]
        public string Name;
        [DataMember]
        public double ListPrice;


    }
}
