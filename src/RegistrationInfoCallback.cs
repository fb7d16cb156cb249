public delegate void RegistrationInfoCallback(RegistrationInfo info);
