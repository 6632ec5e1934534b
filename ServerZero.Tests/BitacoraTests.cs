/*
 * Writes five log lines through CLS_Bitacora_BAL.Save and reads them back with GetBitacora over a
 * date range, comparing every field. It then groups them by execution key so the retry, task-list
 * and conditional lines sit under the scheduled run that shares their key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServerZeroCore.BusinessLayer;
using ServerZeroCore.EntityObjects;
using Xunit;

namespace ServerZero.Tests
{
    /// <summary>The bitácora: one line a run in BITACORA/yyyyMMdd.log, read back by date and grouped by scheduled run.</summary>
    public class BitacoraTests
    {
        /// <summary>
        /// Only mode, key and scheduled key vary. The description and message carry a '|', a '\'
        /// and a CR LF so the round trip is tested on them.
        /// </summary>
        private static CLS_Bitacora_Info Line(string mode, string key, string scheduledKey = "")
        {
            return new CLS_Bitacora_Info { ScheduledTaskKey = scheduledKey, TaskKey = "T", TaskType = "ENVIAR_CORREO", Description = "Correo | diario", Periodicity = "DIARIO", ExecutionDate = DateTime.Now, Status = "CORREO_ENVIADO", Success = true, ExecutingMode = mode, Message = "Falla en C:\\temp\\|\r\nde nuevo", ExecutionKey = key };
        }

        [Fact]
        public void RunsAreReadBackAndGroupedUnderTheirScheduledRun()
        {
            // Two fresh keys let the read below keep only these lines out of whatever else the
            // day's file already holds.
            string key = Guid.NewGuid().ToString("N");
            string other = Guid.NewGuid().ToString("N");
            foreach (CLS_Bitacora_Info line in new[] { Line("PROGRAMADO", key, "S1"), Line("REINTENTO", key, "S1"), Line("LISTA_DE_TAREAS", key), Line("CONDICIONAL", key), Line("PROGRAMADO", other, "S2") })
                CLS_Bitacora_BAL.Save(line);

            CLS_Bitacora_BAL bitacora = new CLS_Bitacora_BAL();
            // The lines are stamped DateTime.Now, so a range from yesterday to today covers them.
            List<CLS_Bitacora_Info> read = bitacora.GetBitacora(DateTime.Today.AddDays(-1), DateTime.Today).Where(x => x.ExecutionKey == key || x.ExecutionKey == other).ToList();
            Assert.Equal(5, read.Count);
            // A '|', a '\' and a line break in the free texts come back as they were written.
            Assert.Equal(new object[] { "S1", "T", "ENVIAR_CORREO", "Correo | diario", "DIARIO", "CORREO_ENVIADO", true, "PROGRAMADO", "Falla en C:\\temp\\|\r\nde nuevo" },
                new object[] { read[0].ScheduledTaskKey, read[0].TaskKey, read[0].TaskType, read[0].Description, read[0].Periodicity, read[0].Status, read[0].Success, read[0].ExecutingMode, read[0].Message });

            // The four lines under key fold into one entry and the line under other stays alone,
            // so two entries come back in the order their runs were written.
            List<CLS_Bitacora_Info> grouped = bitacora.GetBitacora(read);
            Assert.Equal(new[] { key, other }, grouped.Select(x => x.ExecutionKey));
            Assert.Equal(new[] { 1, 1, 1 }, new[] { grouped[0].Reintentos.Count, grouped[0].Tareas.Count, grouped[0].Condicional.Count });
            Assert.Empty(grouped[1].Reintentos);
            // A range whose start lies after its end returns nothing.
            Assert.Empty(bitacora.GetBitacora(DateTime.Today, DateTime.Today.AddDays(-1)));
        }
    }
}
