public delegate void OnPurchaseRiftKey(PurchaseRiftKeyResponse response);
