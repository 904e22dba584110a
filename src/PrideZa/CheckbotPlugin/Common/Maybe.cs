using System;

namespace PrideZa.CheckbotPlugin.Common;

/// <summary>
/// A value that may be absent.
/// </summary>
public readonly struct Maybe<T>
{
    private readonly T _value;

    public bool HasValue { get; }

    private Maybe(T value)
    {
        _value = value;
        HasValue = true;
    }

    public static Maybe<T> Of(T value) => value is null ? Empty() : new Maybe<T>(value);

    public static Maybe<T> Empty() => default;

    public Maybe<TResult> Map<TResult>(Func<T, TResult> map) => HasValue ? Maybe<TResult>.Of(map(_value)) : Maybe<TResult>.Empty();

    public T GetOrElse(T other) => HasValue ? _value : other;

    public T GetOrElse(Func<T> other) => HasValue ? _value : other();

    public T GetOrThrow(Exception exception) => HasValue ? _value : throw exception;
}
