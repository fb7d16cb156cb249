public delegate void OnRedeemCodeResponse(RedeemCodeResponse response);
