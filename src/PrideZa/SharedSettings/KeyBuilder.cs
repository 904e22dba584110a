/*
 * Turns a property-access lambda on a root settings model into the sorted set of versioned keys it
 * covers. The lambda's member chain becomes a name prefix. The code then walks the public property
 * tree below the lambda's result type down to the final types named by IConvertersProvider, and
 * each leaf yields one key. AddPrefix attributes on declaring types and on members add key parts.
 * Both paths place them in the same order, so a narrow lambda and a full scan produce identical
 * keys.
 */
using PrideZa.SharedSettings.Attributes;
using PrideZa.SharedSettings.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace PrideZa.SharedSettings
{
    public class KeyBuilder<TRoot> : IKeyBuilder<TRoot> where TRoot : IRoot, new()
    {
        private readonly IConvertersProvider convertersProvider;

        public KeyBuilder(IConvertersProvider convertersProvider)
        {
            this.convertersProvider = convertersProvider;
        }

        public SortedSet<Key> BuildKeys<T>(Expression<Func<TRoot, T>> callChain, bool forceVersionOne = false)
        {
            var propertyNames = GetPropertyNames(callChain);
            return new SortedSet<Key>(GetKeysFromTypeTree(new Key(propertyNames), callChain.Body, forceVersionOne));
        }

        private static Stack<string> GetPropertyNames<T>(Expression<Func<TRoot, T>> callChain)
        {
            // An identity lambda such as root => root has no member chain. The prefix is empty and
            // the walk starts at TRoot itself.
            if (callChain.Body is ParameterExpression)
            {
                return new Stack<string>();
            }

            var expression = callChain.Body as MemberExpression;
            var propertyNames = new Stack<string>();
            // The loop walks from the outermost member inward, so root.A.B visits B, then A. It
            // stops at the first node that is not a member access. Because the names are pushed in
            // reverse, the stack enumerates from the root outward. For each member the top-first
            // order is type prefix, name, member prefix, the same order AppendKeyPart uses below.
            while (expression != null)
            {
                var addPrefixAttribute = expression.Member.GetCustomAttribute<AddPrefixAttribute>();
                if (addPrefixAttribute != null)
                {
                    propertyNames.Push(addPrefixAttribute.Prefix);
                }

                propertyNames.Push(expression.Member.Name);

                // The declaring type prefix goes before the member name, as in the full scan.
                var addPrefixAttributeOnType = expression.Member.DeclaringType?.GetCustomAttribute<AddPrefixAttribute>();
                if (addPrefixAttributeOnType != null)
                {
                    propertyNames.Push(addPrefixAttributeOnType.Prefix);
                }

                expression = expression.Expression as MemberExpression;
            }

            return propertyNames;
        }

        private IEnumerable<Key> GetKeysFromTypeTree(Key keyPrefix, Expression expression, bool forceVersionOne = false)
        {
            var type = expression.Type;
            // A final type ends the descent and yields exactly one key: the accumulated prefix
            // plus a version.
            if (convertersProvider.IsFinalType(type))
            {
                int version = ExtractVersion(((MemberExpression)expression).Member, forceVersionOne);
                yield return keyPrefix.AddVersion(version);
            }
            else
            {
                // GetProperties includes inherited public properties. Ordinal name order keeps the
                // walk deterministic.
                var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    .OrderBy(property => property.Name, StringComparer.Ordinal);
                foreach (var property in properties)
                {
                    var name = property.Name;
                    // DeclaringType is the class that declares the property. Members inherited
                    // from a Shared-prefixed base therefore keep Shared inside an EN or ACI
                    // subclass.
                    var addPrefixAttributeOnType = property.DeclaringType.GetCustomAttribute<AddPrefixAttribute>();
                    var addPrefixAttributeOnMember = property.GetCustomAttribute<AddPrefixAttribute>();

                    var newKeyPrefix = addPrefixAttributeOnType is null ?
                        keyPrefix.AppendKeyPart(name) :
                        keyPrefix.AppendKeyPart(addPrefixAttributeOnType.Prefix, name);

                    // Add optional prefix after the property name
                    if (addPrefixAttributeOnMember != null)
                    {
                        newKeyPrefix = newKeyPrefix.AppendKeyPart(addPrefixAttributeOnMember.Prefix);
                    }

                    var keys = GetKeysFromTypeTree(newKeyPrefix, Expression.Property(expression, name), forceVersionOne);
                    foreach (var key in keys)
                    {
                        yield return key;
                    }
                }
            }
        }

        private static int ExtractVersion(MemberInfo memberInfo, bool forceVersionOne)
        {
            var customAttribute = memberInfo
                .GetCustomAttributes(false)
                .FirstOrDefault(attribute => attribute.GetType() == typeof(CurrentVersionAttribute));

            // Only an attribute whose type is exactly CurrentVersionAttribute counts, and
            // attributes on base members are not searched. With no such attribute, or with
            // forceVersionOne set, the version is 1.
            if (customAttribute != null && !forceVersionOne)
                return ((CurrentVersionAttribute)customAttribute).Version;
            else
                return 1;
        }
    }
}
