using CI.DataModel;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SyneLin.LTools
{
   /// <summary>
   /// One parsed expiry entry. Type is "N" for normal or "F" for floating.
   /// </summary>
   internal class FeatureExpiration
   {
      public FeatureExpiration() { }
      internal string Name { get; set; }
      internal string Type { get; set; }
      internal DateTime Date { get; set; }
   }
   /// <summary>
   /// Parses text shaped like "name=date;name=date". Names starting with "f." are stored without
   /// the prefix as type "F", and all others as "N".
   /// </summary>
   internal class FeatureExpirationInfo
   {
      internal FeatureExpirationInfo(string fieldValue)
      {
         // A null input gives an empty list instead of throwing.
         fieldValue = fieldValue ?? string.Empty;
         var formatProvider = CultureInfo.InvariantCulture.DateTimeFormat;
         this.List = new List<FeatureExpiration>();
         StringEncoder e = new StringEncoder();
         foreach (var part in fieldValue.Split(new string[] { ";" },
            StringSplitOptions.RemoveEmptyEntries))
         {
            string[]
               nameData = part.Split(new string[] { "=" },
                  StringSplitOptions.RemoveEmptyEntries);
            // Empty pieces are dropped before counting, so "a==b" still yields a name and a date.
            // "a=b=c" is skipped without error.
            if (nameData.Length == 2)
            {
               string
                  name = nameData[0],
                  type = "N";
               if (name.StartsWith("f."))
               {
                  name = name.Substring(2);
                  type = "F";
               }
               // A date in neither accepted format drops the entry without error.
               if (DateTime.TryParseExact(nameData[1],
                  new string[] {
                      e.Decrypt(() => new byte[] { 98, 7, 108, 9, 37, 11, 65, 13, 67, 15, 63, 17, 107, 19, 109, 21, 111, 23, 97, 25, }, 6, '\0'),
                      e.Decrypt(() => new byte[] { 98, 7, 39, 9, 71, 11, 35, 13, 119, 15, 105, 17, 107, 19, 109, 21, }, 6, '\0'),
                  }, formatProvider,
                  DateTimeStyles.AdjustToUniversal, out DateTime dt))
               {
                  List.Add(new FeatureExpiration()
                  {
                     Date = dt.AddDays(1).AddSeconds(-1),
                     Name = name,
                     Type = type
                  });
               }
            }
         }
      }

      internal DateTime? GetFeatureExpirationDate(string name)
      {
         return GetFeatureExpirationDate(name, "N");
      }
      internal DateTime? GetFloatingFeatureExpirationDate(string name)
      {
         return GetFeatureExpirationDate(name, "F");
      }
      private DateTime? GetFeatureExpirationDate(string name, string type)
      {
         DateTime? result = null;
         // The first entry listed wins if a name and type appear twice. Returns null when absent.
         FeatureExpiration f =
            this.List.Find(x => x.Name == name && x.Type == type);
         if (f != null)
         {
            result = f.Date;
         }
         return result;
      }

      internal List<FeatureExpiration> List { get; set; }
   }
}
