namespace SharedHelpers { }
