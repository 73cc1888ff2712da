/*
 * Checks a register code made of base64 data and a base64 signature joined by a dot. The signature
 * is verified with the RSA public key given at construction. The product id, date, number and name
 * are then read from the pipe-separated data. Any parse or crypto exception becomes a false
 * result, with the exception message in spName.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace Wellazo.Exams.Dratetra.Encryption
{
    public class Activation
    {
        private string PublicKeyXml { get; set; }

        public Activation(string publicKeyXml)
        {
            PublicKeyXml = publicKeyXml;
        }

        public bool VerifyRegisterCode(string productId, string code, out DateTime now, out string spName, out int spId)
        {
            now = DateTime.MinValue;
            spId = 0;
            try
            {
                var parts = code.Split('.');
                var data = Convert.FromBase64String(parts[0]);
                var f = Encoding.UTF8.GetString(data).Split('|');
                using (var rsa = new RSACryptoServiceProvider())
                {
                    rsa.FromXmlString(PublicKeyXml);
                    // The signature is checked before the product id, so a null here means both
                    // checks passed.
                    spName = !rsa.VerifyData(data, "SHA1", Convert.FromBase64String(parts[1])) ? "The register code is not signed by the trusted key"
                        : f[0] != productId ? "The register code is for another product" : null;
                }
                if (spName != null)
                {
                    return false;
                }
                // The date must be exactly yyyy-MM-dd, as in 2026-12-13; any other form makes
                // ParseExact throw, and the catch reports the message.
                now = DateTime.ParseExact(f[1], "yyyy-MM-dd", CultureInfo.InvariantCulture);
                spId = int.Parse(f[2]);
                spName = f[3];
                return true;
            }
            catch (Exception e)
            {
                spName = e.Message;
                return false;
            }
        }
    }
}
