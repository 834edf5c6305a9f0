/*
 * Holds two string settings, OmitQRCodeGen and OmitTextualRepresentation.
 */
namespace POS.Model
{
    public class VMSOptions
    {
        public string OmitQRCodeGen { get; set; }
        public string OmitTextualRepresentation { get; set; }
    }
}
