public delegate void OnPurchaseComponent(PurchaseComponentResponse response);
