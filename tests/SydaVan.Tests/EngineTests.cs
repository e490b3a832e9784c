using System;
using System.Collections.Generic;
using System.Reflection;
using SydaVan.Engine.Dps.Api;
using SydaVan.Engine.Dps.Params;
using SydaVan.LL.SortMessages;
using Xunit;

namespace SydaVan.Tests
{
    /// <summary>
    /// The DPS engine: the licence gate of the batch run, and the run behind it.
    /// </summary>
    public class EngineTests
    {
        /// <summary>
        /// One attempt of the engine's licence gate (LimeLmLicenceManager), as its retry loop makes it: the
        /// stand-ins refuse an activated licence and a floating one, each with its own exit code.
        /// </summary>
        [Theory]
        [InlineData(LicenceType.Activate, DpsExitCode.Unlicensed)]
        [InlineData(LicenceType.Float, DpsExitCode.NoLease)]
        public void Licence_gate_refuses(LicenceType type, DpsExitCode expected)
        {
            var managerType = typeof(DpsSystemSettings).Assembly.GetType("LimeLmLicenceManager");
            var manager = Activator.CreateInstance(managerType, true);
            var messages = new List<string>();
            managerType.GetEvent("AuditMessageReceived").AddEventHandler(manager,
                new AuditMessageReceivedHandler((s, e) => messages.Add(e.Str)));
            managerType.GetField("dpsParams", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(manager, new DpsSystemSettings { LmLicenceType = type });

            var result = (DpsExitCode)managerType.GetMethod("GetDpsLicence", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(manager, null);

            Assert.Equal(expected, result);
            Assert.NotEmpty(messages);
        }
    }
}
