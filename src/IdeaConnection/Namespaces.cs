namespace IdeaConnection.Util { }
