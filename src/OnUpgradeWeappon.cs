public delegate void OnUpgradeWeappon(UpgradeWeaponResponse response);
