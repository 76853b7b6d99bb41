// StellarInteraction.CallType.X is written from Elronex.Link.*, where no using can name a namespace.
global using StellarInteraction = MELVATIA.StellarSeries.StellarInteraction;
// The dialogs catch and throw ConnectionFailedException by its plain name; it is the one nested in StellarDeviceBase.
global using ConnectionFailedException = MELVATIA.StellarSeries.StellarDeviceBase.ConnectionFailedException;
