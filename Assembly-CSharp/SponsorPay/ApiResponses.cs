 
/*
 * Data classes for SponsorPay API responses. Each has public get/set properties and a
 * parameterless constructor, so a deserializer or plain assignment can fill it. The four response
 * classes derive from AbstractResponse and so carry a success flag. VCSResponse nests a structured
 * RequestError and a SuccessfulCurrencyResponse, while the other responses report errors as plain
 * strings.
 */
namespace SponsorPay {
	public class BrandEngageResponse : AbstractResponse {
		public BrandEngageResponse() : base() {}
		public string error { get; set; }
		public bool offersAvailable { get; set; }
	}
	
	public class InterstitialResponse : AbstractResponse {
		public InterstitialResponse() : base() {}
		public string error { get; set; }
		public bool adsAvailable { get; set; }
	}
	
	public class InterstitialAdStatus : AbstractResponse {
		public InterstitialAdStatus() : base() { }
		public string error { get; set; }
		public string closeReason { get; set; }
	}
	
	public class VCSResponse : AbstractResponse {
		public VCSResponse() : base(){ }
		public RequestError error { get; set; }
		public SuccessfulCurrencyResponse transaction { get; set; }
	}
	
	public class SuccessfulCurrencyResponse {
		public SuccessfulCurrencyResponse() { }
		public string LatestTransactionId { get; set; }
		/// <summary>
		/// Held as a double, so fractional amounts survive until a caller converts them.
		/// </summary>
		public double DeltaOfCoins { get; set; }
		public string CurrencyId { get; set; }
		public string CurrencyName { get; set; }
	}
	
	public class RequestError {
		public RequestError() { }
		public string Type { get; set; }
		public string Code { get; set; }
		public string Message { get; set; }
	}
	
	//Base Response object - all responses should have the following properties
	public class AbstractResponse {
		public AbstractResponse() {
			
		}
		public bool success { get; set; }
	}
}
