namespace PrideZa.CheckbotPlugin.Common;

public static class MaybeExtensions
{
    public static Maybe<T> ToMaybe<T>(this T value) => Maybe<T>.Of(value);
}
