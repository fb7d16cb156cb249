public delegate void OnRegistrationResponse(RegistrationResponse response);
