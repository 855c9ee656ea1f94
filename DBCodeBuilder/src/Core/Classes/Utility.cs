/*
 * Translates database column type names into a DbHType value and then into C# type names and
 * Convert method names, likely as text for generated code. ParseType produces the DbHType that
 * GetCSType and GetConvertFunc consume, and each of the three throws on a value it does not list.
 * The rest sorts object models into tables and views and round-trips strings through gzip and
 * base64.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.Compression;
using DBCodeBuilder.Core.Enum;
using FenraLin.Data.Core.Enum;
using System.IO;
using DBCodeBuilder.Core.Interfaces;

namespace DBCodeBuilder.Core.Classes
{
    public static class Utility
    {
        internal static FenraLin.Data.Core.Enum.DbHType ParseType(string type, Nullable<int> dataPrecision, Nullable<int> dataScale)
        {
            switch (type)
            {
                // CLOB becomes ByteString, which GetCSType renders as string and GetConvertFunc as
                // ToString.
                case "CLOB": return DbHType.ByteString;
                case "BLOB": return DbHType.ByteArray;
                case "DATE": return DbHType.DateTime;
                case "VARCHAR2":
                case "CHAR": return DbHType.Text;
                case "FLOAT": return DbHType.Double;
                case "NUMBER":
                    // A positive scale gives Decimal: NUMBER(10,2). Otherwise precision decides:
                    // NUMBER(10) gives Long, NUMBER(5) gives Integer, NUMBER(4) gives Short.
                    if(dataScale.HasValue && dataScale.Value > 0)
                        return DbHType.Decimal;
                    // Precision bands: above 9 gives Long, 5 to 9 gives Integer, and 4 or below
                    // gives Short, whatever the scale is when it is not positive.
                    if(dataPrecision.HasValue)
                    {
                        if(dataPrecision.Value > 9)
                            return DbHType.Long;
                        else if(dataPrecision.Value > 4)
                            return DbHType.Integer;
                        else
                            return DbHType.Short;
                    }

                    // Reached only without a precision, so a bare NUMBER with scale 0 gives
                    // Integer.
                    if(dataScale.HasValue && dataScale.Value == 0)
                        return DbHType.Integer;

                    // No precision and no usable scale, for example both null, falls back to
                    // Decimal.
                    return DbHType.Decimal;

                case "INTEGER":
                case "PLS_INTEGER": return DbHType.Integer;

                // Matching is exact and case-sensitive, so "varchar2" throws just like an unknown
                // type.
                default: throw new Exception("Errore type " + type);
            }
        }

        /// <summary>
        /// string, byte[] and object ignore the nullable flag because these types can already hold
        /// null; Date and DateTime both yield DateTime.
        /// </summary>
        internal static string GetCSType(DbHType type, bool nullable)
        {
            switch (type)
            {
                case DbHType.ByteString: 
                case DbHType.Text: return "string";

                case DbHType.ByteArray: return "byte[]";

                case DbHType.Date:
                case DbHType.DateTime: return nullable ? "DateTime?" : "DateTime";

                case DbHType.Decimal: return nullable ? "decimal?" : "decimal";

                case DbHType.Short: return nullable ? "short?" : "short";
                case DbHType.Integer: return nullable ? "int?" : "int";
                case DbHType.Long: return nullable ? "long?" : "long";

                case DbHType.Double: return nullable ? "double?" : "double";

                case DbHType.Object: return "object";

                default: throw new Exception("Errore type " + type);
            }
        }

        /// <summary>
        /// Returns only the method name, so the caller must build the call; Decimal, ByteArray and
        /// Object throw here.
        /// </summary>
        internal static string GetConvertFunc(DbHType type)
        {
            switch (type)
            {
                case DbHType.Date:
                case DbHType.DateTime: return "ToDateTime";  

                case DbHType.Long: return "ToInt64";  
                case DbHType.Integer: return "ToInt32";  
                case DbHType.Short: return "ToInt16";  

                case DbHType.Text:
                case DbHType.ByteString: return "ToString";

                case DbHType.Double: return "ToDouble";

                default: throw new Exception("Errore type " + type);
            }
        }

        /// <summary>
        /// Both lists are always new, and input order is kept; a model whose ObjectType is neither
        /// Table nor View is dropped.
        /// </summary>
        public static void DispatchObjects(List<IDbObjectModel> toDispatch, out List<IDbObjectModel> tables, out List<IDbObjectModel> views)
        {
            tables = new List<IDbObjectModel>();
            views = new List<IDbObjectModel>();

            foreach (IDbObjectModel m in toDispatch)
            {
                switch (m.ObjectType)
                {
                    case DbObjectType.Table: tables.Add(m); break;
                    case DbObjectType.View: views.Add(m); break;
                }
            }
        }

        public static string CompressString(string str)
        {
            byte[] compressBeforeByte = Encoding.UTF8.GetBytes(str);
            using (var inputStream = new MemoryStream(compressBeforeByte))
            {
                using (var outputStream = new MemoryStream())
                {
                    // This using covers only the CopyTo line, so the GZipStream is disposed and
                    // writes its final block before ToArray reads the buffer; ToArray still works
                    // after the MemoryStream is closed.
                    using (var zip = new GZipStream(outputStream, CompressionMode.Compress))

                    inputStream.CopyTo(zip);
                    return Convert.ToBase64String(outputStream.ToArray());
                }
            }
        }

        public static string DecompressString(string b64Bytes)
        {
            /*Convert the given string to a byte from base 64*/
            byte[] compressBeforeByte = Convert.FromBase64String(b64Bytes);
            using (var inputStream = new MemoryStream(compressBeforeByte))
            {
                using (var outputStream = new MemoryStream())
                {
                    // Input must be base64 of gzip data: bad base64 throws in FromBase64String,
                    // and bytes that are not gzip throw while copying.
                    using (var zip = new GZipStream(inputStream, CompressionMode.Decompress))
                    zip.CopyTo(outputStream);
                    return Encoding.UTF8.GetString(outputStream.ToArray());
                }
            }
        }

        /// <summary>
        /// Checks shape only, after trimming: the length must be a multiple of 4 and use the
        /// standard alphabet with up to three trailing '=', so "QQ==" passes and "QQ=" fails.
        /// </summary>
        public static bool IsBase64String(this string s)
        {
            s = s.Trim();
            return (s.Length % 4 == 0) && System.Text.RegularExpressions.Regex.IsMatch(s, @"^[a-zA-Z0-9\+/]*={0,3}$", System.Text.RegularExpressions.RegexOptions.None);
        }
    }
}
