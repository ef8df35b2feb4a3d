/*
 * Converts between DateTime and a six-byte field holding the year since 1900, month, day, hour,
 * minute and second, one byte each. Reading constructors consume all six bytes through a ref
 * index, and the int overloads pass a copy so the caller's index stays put. All-zero bytes and
 * out-of-range fields both read as DateTime.MinValue, which is written back as all zeros, so an
 * unset time round-trips.
 */
using System;

namespace ValreVex.RemoteControls.Gsc.Protocol
{
   public class TimeF
   {
      public const int Size = 6;

      public DateTime DateValue
      { get; set; }

      public TimeF(Byte[] buffer, int startIndex)
         : this(buffer, ref startIndex)
      {
      }

      public TimeF(Byte[] buffer, ref int startIndex)
      {
         if (buffer == null)
         {
            throw new ArgumentNullException("buffer");
         }

         // The index moves past all six bytes before any validation, so a caller's offset stays
         // correct even when the value read is MinValue.
         Byte bYear = buffer[startIndex++];
         Byte bMonth = buffer[startIndex++];
         Byte bDay = buffer[startIndex++];
         Byte bHour = buffer[startIndex++];
         Byte bMinute = buffer[startIndex++];
         Byte bSecond = buffer[startIndex++];

         // Bytes cannot be negative, so a zero sum means all six are zero.
         if (bYear + bMonth + bDay + bHour + bMinute + bSecond == 0) 
         {
            this.DateValue = DateTime.MinValue;
            return;
         }

         bool bIsValid = true;
         // Only ranges are checked: a day of 30 with month 2 passes here and makes the DateTime
         // constructor throw.
         if (bMonth < 1 || bMonth > 12)
         {
            bIsValid = false;
         }
         else if (bDay < 1 || bDay > 31)
         {
            bIsValid = false;
         }
         else if (bHour > 23)
         {
            bIsValid = false;
         }
         else if (bMinute > 59)
         {
            bIsValid = false;
         }
         else if (bSecond > 59)
         {
            bIsValid = false;
         }

         if (bIsValid)
         { 
            // Year bytes 0 to 255 cover 1900 to 2155.
            int iYear = bYear + 1900;
            this.DateValue = new DateTime(iYear, bMonth, bDay, bHour, bMinute, bSecond);
         }
         else
         {
            this.DateValue = DateTime.MinValue;
         }
      }

      public TimeF(DateTime dateValue)
      {
         this.DateValue = dateValue;
      }

      public byte[] GetBytes()
      {
         byte[] buffer = new byte[6];
         int offset = 0;
         // Years outside 1900..2155 wrap silently in the byte cast; MinValue is written as all
         // zeros.
         if (this.DateValue == DateTime.MinValue)
         {
            return buffer;
         }
         buffer[offset++] = (byte)(this.DateValue.Year - 1900);
         buffer[offset++] = (byte)this.DateValue.Month;
         buffer[offset++] = (byte)this.DateValue.Day;
         buffer[offset++] = (byte)this.DateValue.Hour;
         buffer[offset++] = (byte)this.DateValue.Minute;
         buffer[offset++] = (byte)this.DateValue.Second;

         return buffer;
      }

      public void CopyToArray(byte[] buffer, ref int offset)
      {
         // Copies exactly Size bytes and advances the caller's offset by six, so the next field
         // follows directly.
         Buffer.BlockCopy(this.GetBytes(), 0, buffer, offset, TimeF.Size);
         offset += TimeF.Size;
      }

      public static byte[] GetBytes(DateTime dateValue)
      {
         TimeF gscDate = new TimeF(dateValue);
         return gscDate.GetBytes();
      }

      public static void CopyToArray(DateTime dateValue, byte[] buffer, ref int offset)
      {
         Buffer.BlockCopy(TimeF.GetBytes(dateValue), 0, buffer, offset, TimeF.Size);
         offset += TimeF.Size;
      }

      public static DateTime GetDateValue(Byte[] buffer, int offset)
      {
         return TimeF.GetDateValue(buffer, ref offset);
      }

      public static DateTime GetDateValue(Byte[] buffer, ref int offset)
      {
         TimeF gscDate = new TimeF(buffer, ref offset);
         return gscDate.DateValue;
      }
   }
}
