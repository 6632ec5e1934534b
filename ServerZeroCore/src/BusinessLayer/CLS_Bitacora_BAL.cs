/*
 * Writes and reads a pipe-delimited execution log, with one text file per day in the BITACORA
 * folder beside the application. The static Save method turns a CLS_Bitacora_Info into one line of
 * eleven fields, each ending in '|', and appends it to the current day's file. The GetBitacora
 * overloads read entries back, either for one day or for a range of days read one day at a time. A
 * grouping overload then nests the CONDICIONAL, REINTENTO and LISTA_DE_TAREAS entries of an
 * execution under its PROGRAMADO entry. Escape and Unescape must stay inverse so that the reader's
 * split matches what Save wrote.
 */
using System;
using System.Collections.Generic;
using ServerZeroCore.EntityObjects;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ServerZeroCore.BusinessLayer
{
    public class CLS_Bitacora_BAL
    {
        /// <summary>
        /// Ruta de la bitácora
        /// </summary>
        public static string BitacoraPath { get; private set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BITACORA");

        #region Bitacora

        public static void Save(CLS_Bitacora_Info BitacoraInfo)
        {
            try
            {
                StringBuilder Line = new StringBuilder();

                // The field order here is the column order that GetBitacora reads by index, so
                // adding or moving a field means changing both; only Description and Message are
                // escaped.
                Line.AppendFormat("{0}|", BitacoraInfo.ScheduledTaskKey);
                Line.AppendFormat("{0}|", BitacoraInfo.TaskKey);
                Line.AppendFormat("{0}|", BitacoraInfo.TaskType);
                Line.AppendFormat("{0}|", Escape(BitacoraInfo.Description));
                Line.AppendFormat("{0}|", BitacoraInfo.Periodicity);
                Line.AppendFormat("{0}|", BitacoraInfo.ExecutionDate);
                Line.AppendFormat("{0}|", BitacoraInfo.Status);
                Line.AppendFormat("{0}|", BitacoraInfo.Success);
                Line.AppendFormat("{0}|", BitacoraInfo.ExecutingMode);
                // Description and Message are free text: Escape keeps a '|' or a line break in them
                // from shifting the columns or splitting the line.
                Line.AppendFormat("{0}|", Escape(BitacoraInfo.Message));
                Line.AppendFormat("{0}|", BitacoraInfo.ExecutionKey);

                if (string.IsNullOrWhiteSpace(BitacoraPath))
                {
                    throw new Exception("No se recibió la ruta de la bitácora.");
                }

                // CREAR RUTA SI NO EXISTE //
                if (!Directory.Exists(BitacoraPath))
                {
                    Directory.CreateDirectory(BitacoraPath);
                }

                // The file is chosen by DateTime.Now when the line is written, not by
                // ExecutionDate, so an entry lands in the file of the day it was logged;
                // GetBitacora builds the same name pattern.
                File.AppendAllText(Path.Combine(BitacoraPath, string.Format("{0}.log", DateTime.Now.ToString("yyyMMdd"))), Line + Environment.NewLine);
            }
            catch (Exception ex)
            {
                // Only the message carries over, prefixed with "Save: ".
                throw new Exception(string.Format("Save: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Returns an empty list when that day's file does not exist. A line with too few fields is
        /// skipped, but a date or boolean that fails to parse throws and ends the whole read.
        /// </summary>
        public List<CLS_Bitacora_Info> GetBitacora(DateTime date)
        {
            try
            {
                List<CLS_Bitacora_Info> BitacoraList = new List<CLS_Bitacora_Info>();

                if (string.IsNullOrWhiteSpace(BitacoraPath))
                {
                    throw new Exception("No se recibió la ruta de la bitácora.");
                }

                string FilePath = Path.Combine(BitacoraPath, string.Format("{0}.log", date.ToString("yyyMMdd")));
                if (File.Exists(FilePath))
                {
                    foreach (var Line in File.ReadAllLines(FilePath))
                    {
                        // Splits on each '|' that Escape did not write.
                        string[] Values = Regex.Split(Line, @"(?<=(?:^|[^\\])(?:\\\\)*)\|");
                        // Every field, the last included, ends with '|', so a complete line splits
                        // into twelve pieces with an empty last one; any line with eleven or fewer
                        // pieces is dropped.
                        if (Values.Length > 11)
                        {
                            CLS_Bitacora_Info BitacoraInfo = new CLS_Bitacora_Info();
                            BitacoraInfo.ScheduledTaskKey = Values[0].ToString();
                            BitacoraInfo.TaskKey = Values[1].ToString();
                            BitacoraInfo.TaskType = Values[2].ToString();
                            BitacoraInfo.Description = Unescape(Values[3].ToString());
                            BitacoraInfo.Periodicity = Values[4].ToString();
                            // Parsed with Convert.ToDateTime under the current culture, as Save
                            // wrote it with the default ToString.
                            BitacoraInfo.ExecutionDate = Convert.ToDateTime(Values[5].ToString());
                            BitacoraInfo.Status = Values[6].ToString();
                            BitacoraInfo.Success = Convert.ToBoolean(Values[7].ToString());
                            BitacoraInfo.ExecutingMode = Values[8].ToString();
                            BitacoraInfo.Message = Unescape(Values[9].ToString());
                            BitacoraInfo.ExecutionKey = Values[10].ToString();

                            BitacoraList.Add(BitacoraInfo);
                        }
                    }
                }

                return BitacoraList;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetBitacora: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Reads each calendar day from StartDate to EndDate inclusive, ignoring the time of day.
        /// For example, a start late on one day and an end early two days later reads three daily
        /// files, in order.
        /// </summary>
        public List<CLS_Bitacora_Info> GetBitacora(DateTime StartDate, DateTime EndDate)
        {
            try
            {
                List<CLS_Bitacora_Info> Result = new List<CLS_Bitacora_Info>();
                if (StartDate.Date > EndDate.Date)
                {
                    return Result;
                }

                for (DateTime workdate = StartDate.Date; workdate <= EndDate.Date; workdate = workdate.AddDays(1))
                {
                    Result.AddRange(GetBitacora(workdate));
                }

                return Result;
            }
            catch (Exception ex)
            {
                // An error from the single-day read already carries "GetBitacora: ", so the
                // message arrives as "GetBitacora: GetBitacora: ...".
                throw new Exception(string.Format("GetBitacora: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Builds one result per PROGRAMADO entry (mode trimmed, case ignored) and attaches the
        /// entries that share its ExecutionKey; entries of the other modes with no matching
        /// PROGRAMADO entry are not returned. The input is changed: the three child lists of each
        /// parent are replaced, and each parent is removed from the caller's list while its
        /// children stay there.
        /// </summary>
        public List<CLS_Bitacora_Info> GetBitacora(List<CLS_Bitacora_Info> ListBitacoraInfo)
        {
            try
            {
                List<CLS_Bitacora_Info> Result = new List<CLS_Bitacora_Info>();

                // FindAll returns a new list, so removing parents from ListBitacoraInfo inside
                // this loop does not disturb the iteration.
                foreach (var BitacoraInfo in ListBitacoraInfo.FindAll(x => !string.IsNullOrWhiteSpace(x.ExecutingMode) && x.ExecutingMode.Trim().Equals("PROGRAMADO", StringComparison.OrdinalIgnoreCase)))
                {
                    BitacoraInfo.Condicional = new List<CLS_Bitacora_Info>();
                    BitacoraInfo.Reintentos = new List<CLS_Bitacora_Info>();
                    BitacoraInfo.Tareas = new List<CLS_Bitacora_Info>();

                    if (BitacoraInfo != null)
                    {
                        // ExecutionKey uses exact, case-sensitive string equality, so one child
                        // can be attached to several PROGRAMADO entries that share its key.
                        var ListCondicional = ListBitacoraInfo.FindAll(x => x.ExecutionKey == BitacoraInfo.ExecutionKey && !string.IsNullOrWhiteSpace(x.ExecutingMode) && x.ExecutingMode.Trim().Equals("CONDICIONAL", StringComparison.OrdinalIgnoreCase));
                        if (ListCondicional != null && ListCondicional.Count > 0)
                        {
                            BitacoraInfo.Condicional.AddRange(ListCondicional);
                        }

                        var ListReintento = ListBitacoraInfo.FindAll(x => x.ExecutionKey == BitacoraInfo.ExecutionKey && !string.IsNullOrWhiteSpace(x.ExecutingMode) && x.ExecutingMode.Trim().Equals("REINTENTO", StringComparison.OrdinalIgnoreCase));
                        if (ListReintento != null && ListReintento.Count > 0)
                        {
                            BitacoraInfo.Reintentos.AddRange(ListReintento);
                        }

                        var ListTareas = ListBitacoraInfo.FindAll(x => x.ExecutionKey == BitacoraInfo.ExecutionKey && !string.IsNullOrWhiteSpace(x.ExecutingMode) && x.ExecutingMode.Trim().Equals("LISTA_DE_TAREAS", StringComparison.OrdinalIgnoreCase));
                        if (ListTareas != null && ListTareas.Count > 0)
                        {
                            BitacoraInfo.Tareas.AddRange(ListTareas);
                        }

                        Result.Add(BitacoraInfo);
                    }

                    ListBitacoraInfo.Remove(BitacoraInfo);
                }

                return Result;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("GetBitacora: {0}", ex.Message));
            }
        }

        /// <summary>
        /// Writes '\', '|' and line breaks of a text field as \\, \|, \r and \n, so the line keeps
        /// its columns; Unescape reads them back.
        /// </summary>
        private static string Escape(string Value)
        {
            // The backslash is doubled first; otherwise the backslashes added for '|' and line
            // breaks would be doubled again. For example, "a|b" becomes "a\|b", and null becomes
            // an empty field.
            return (Value ?? string.Empty).Replace("\\", "\\\\").Replace("|", "\\|").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        private static string Unescape(string Value)
        {
            // Pairs are consumed left to right, so a stored "\\n" (an escaped backslash followed
            // by n) comes back as a backslash and n, not a line break; other backslash pairs are
            // left as they are.
            return Regex.Replace(Value, @"\\([\\|rn])", m => m.Groups[1].Value == "r" ? "\r" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
        }
        #endregion
    }
}
