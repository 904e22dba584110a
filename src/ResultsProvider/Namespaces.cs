namespace ResultsProvider { }
