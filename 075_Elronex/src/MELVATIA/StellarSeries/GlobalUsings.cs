// StellarInteraction.CallType.X is written from Elronex.Link.*, where no using can name a namespace.
global using StellarInteraction = MELVATIA.StellarSeries.StellarInteraction;
