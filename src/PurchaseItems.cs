/// <summary>
/// Indexes of PaymentManager.PurchaseItemsID.
/// </summary>
public enum PurchaseItems
{
	PayDiamond002USD = 2,
	PayDiamond005USD,
	PayDiamond010USD,
	PayDiamond025USD,
	PayDiamond050USD,
	PayDiamond100USD,
}
