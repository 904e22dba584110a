using CI.DataModel;
using System;
using System.Globalization;

namespace SyneLin.LTools
{
   internal class Message
   {
      public Message() { }

      /// <summary>
      /// Must be called after From and To are set, since the derived fields are not updated
      /// otherwise. Valid is true when now lies within FromDate to ToDate, and a missing bound
      /// counts as open.
      /// </summary>
      internal void CalculateValues()
      {
         var now = DateTime.Now;
         this.FromDate = StringToDate(this.From);
         this.ToDate = StringToDate(this.To);
         if (this.ToDate.HasValue)
         {
            var dt = this.ToDate.Value;
            // Makes the end day inclusive: D 00:00:00 becomes D 23:59:59.
            dt = dt.AddDays(1);
            this.ToDate = dt.AddSeconds(-1);
         }
         this.Valid = false;
         if (this.FromDate.HasValue && this.FromDate.Value <= now || !this.FromDate.HasValue)
         {
            if (this.ToDate.HasValue && this.ToDate.Value >= now || !this.ToDate.HasValue)
            {
               this.Valid = true;
            }
         }
      }

      /// <summary>
      /// Null or unparseable text gives null, which CalculateValues treats as an open bound.
      /// </summary>
      private DateTime? StringToDate(string value)
      {
         var formatProvider = CultureInfo.InvariantCulture.DateTimeFormat;
         DateTime? result = null;
         StringEncoder e = new StringEncoder();
         if (DateTime.TryParseExact(value, new string[] {
                      e.Decrypt(() => new byte[] { 98, 7, 108, 9, 37, 11, 65, 13, 67, 15, 63, 17, 107, 19, 109, 21, 111, 23, 97, 25, }, 6, '\0'),
                      e.Decrypt(() => new byte[] { 98, 7, 39, 9, 71, 11, 35, 13, 119, 15, 105, 17, 107, 19, 109, 21, }, 6, '\0'),
         },
            formatProvider,
            DateTimeStyles.AdjustToUniversal, out DateTime dt))
         {
            result = dt;
         }
         return result;
      }

      internal string From { get; set; }
      internal string To { get; set; }
      internal string Msg { get; set; }

      internal DateTime? FromDate { get; set; }
      internal DateTime? ToDate { get; set; }

      internal bool Valid { get; set; }

   }
}
