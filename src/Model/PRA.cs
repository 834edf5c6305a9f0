/*
 * Holds one PRA endpoint record. SubmitInvoice posts to SubOfBaseAddress relative to BaseAddress,
 * and the reads in PRAsM fill _Status with display text.
 */
namespace POS.Model {
	public class PRA {
		public string ID { get; set; }
		public bool IsSelected { get; set; }
		public string FullName { get; set; }
		public string BaseAddress { get; set; }
		public string SubOfBaseAddress { get; set; }
		public long POSID { get; set; }
		public string _Status { get; set; }
		public string AskBeforeSubmit { get; set; }
		public string _Date { get; set; }
		public string _Time { get; set; }
		public string _Year { get; set; }
	}
}
