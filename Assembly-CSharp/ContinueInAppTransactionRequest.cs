using TORRIFEN.DAO.GameServer;

/// <summary>
/// Hands the store's receipt for a purchase to the game server: the product, the purchase token,
/// the store's order id and the code InitiateInAppTransactionRequest gave. The server checks the
/// receipt and answers later with a GooglePlayPurchaseEvent; a refusal names its
/// ContinueInAppTransactionError.
/// </summary>
public class ContinueInAppTransactionRequest : NeutronRequest
{
	public PlatformId clientType;
	public string productCode { get; set; }
	public string token;
	public string orderId { get; set; }
	public string code;

	public new ContinueInAppTransactionError errorCode
	{
		get { return (ContinueInAppTransactionError)base.errorCode; }
	}

	public override Endpoint endpoint { get { return Endpoint.ProductRouter; } }

	public override string operationName { get { return "ContinueInAppTransaction"; } }

	public override void AddRequestParameters(RequestParameters p)
	{
		p.Add("ClientType", ((int)clientType).ToString());
		p.Add("ProductCode", productCode);
		p.Add("Token", token);
		p.Add("OrderId", orderId);
		p.Add("Code", code);
	}
}
