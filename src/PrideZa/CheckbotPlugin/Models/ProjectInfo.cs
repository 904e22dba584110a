namespace PrideZa.CheckbotPlugin.Models;

public record ProjectInfo(string Name, string Description);
