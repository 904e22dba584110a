namespace ResultsReinfProvider { }
