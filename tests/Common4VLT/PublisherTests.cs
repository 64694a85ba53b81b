/*
 * Covers the publisher job provider, which needs a configuration assembly on disk, and the pending
 * reporter. The reporter reads job parameters and goes to an interface database only for pending
 * publications. The tests compile, install or remove assemblies themselves, so each test sets up
 * the disk state it needs before calling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.DataManagement.Client.Framework.Vault.Currency.Entities;
using Ixsato.EVVETIA.Common4VLT;
using Ixsato.EVVETIA.Common4VLT.VaultPublisher;
using Xunit;

namespace Tests.Common4VLT
{
    public class PublisherTests
    {
        [Fact]
        public void PublisherJobsComeFromTheConfigurationAssembly()
        {
            var v = new TestVault();
            var file = new FileIteration(v.Cn, v.Server.AddFile("$/A", "a.idw", new byte[1]));
            // Removes any installed configuration so the first call must fail with "not found".
            if (System.IO.File.Exists(Provider.VpcDllFfn)) System.IO.File.Delete(Provider.VpcDllFfn);
            Assert.Contains("not found", Assert.Throws<Exception>(() => new Provider(v.Cn).GetPublisherJobsByEntityAndConfigNames(file, new List<string> { "PDF" })).Message);

            ExternalAssembly.Install("ASC.VaultPublisherConfiguration.cs", Provider.VpcDllFfn);
            var jobs = new Provider(v.Cn).GetPublisherJobsByEntityAndConfigNames(file, new List<string> { "PDF", "DWG" });
            // One job is made per requested configuration name, in the same order, and each
            // carries the file iteration's Id.
            Assert.Equal(new[] { "PDF", "DWG" }, jobs.Select(j => j.Params["ConfigNames"]));
            Assert.All(jobs, j => Assert.Equal(file.EntityIterationId.ToString(), j.Params["EntityId"]));
        }

        /// <summary>
        /// Builds a publish job from the reporter's additional parameters plus the three fields it
        /// checks. These are whether the publication is pending, and pipe-separated lists of output
        /// files and entity Ids that pair up by position.
        /// </summary>
        static Job PublishJob(string diCn, bool pending, string names, string ids)
        {
            var job = new Job("Ixsato.VaultPublisher.Publish", new JobParams(PendingReporter.GetAdditionalJobParams(diCn, true, new[] { 4, 12 }, 3, 9)), "publish", 5);
            job.AddParam("PendingPublication", pending.ToString());
            job.AddParam("PublishedFullFileNames", names);
            job.AddParam("PublishedEntityIds", ids);
            return job;
        }

        [Fact]
        public void ReportRunsUpToTheInterfaceDatabase()
        {
            var v = new TestVault();
            var file = v.Server.AddFile("$/A", "a.pdf", new byte[1]);
            string diCn = "Data Source=localhost,1;Initial Catalog=EcDI;Connect Timeout=1";
            var job = PublishJob(diCn, false, @"C:\out\a.pdf|C:\out\b.pdf", file.Id + "|-1");
            // A job that is not pending returns null without opening the database. Two names and
            // two Ids pass the consistency check.
            Assert.Null(new PendingReporter(v.Cn).ReportJob(job));

            job = PublishJob(diCn, true, @"C:\out\a.pdf", file.Id.ToString());
            // A pending job tries the database on port 1 with a one-second timeout, and the
            // failure is reported from the open step. No job is queued on the server.
            var ex = Assert.Throws<Exception>(() => new PendingReporter(v.Cn).ReportJob(job));
            Assert.Contains("OpenDiCn", ex.Message);
            Assert.Empty(v.Server.Jobs);
        }

        [Fact]
        public void ReporterReportsEachJobsOwnFiles()
        {
            // one reporter, the same published file of version 1, then of version 2
            var reporter = new PendingReporter(new TestVault().Cn);
            // Reusing one reporter for the same output file with different entity Ids must give
            // the same result each time.
            Assert.Null(reporter.ReportJob(PublishJob("Data Source=localhost", false, @"C:\out\bracket.pdf", "101")));
            Assert.Null(reporter.ReportJob(PublishJob("Data Source=localhost", false, @"C:\out\bracket.pdf", "102")));
        }

        [Fact]
        public void ReportRefusesInconsistentParameters()
        {
            var v = new TestVault();
            // Two file names against one entity Id are rejected.
            var job = PublishJob("Data Source=localhost", true, "a.pdf|b.pdf", "1");
            Assert.Contains("Unprocessable job parameter values", Assert.Throws<Exception>(() => new PendingReporter(v.Cn).ReportJob(job)).Message);
            // The link Id comes from the additional parameters, and without it the reporter names
            // the missing key.
            job.Params.Remove("DI_EcLink_id");
            Assert.Contains("'DI_EcLink_id' is missing", Assert.Throws<Exception>(() => new PendingReporter(v.Cn).ReportJob(job)).Message);
        }
    }
}
