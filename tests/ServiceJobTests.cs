/*
 * Drives the service as a browser page would: each test opens a Page, sends an action, a target, a
 * payload and an optional mode letter, and checks the JSON answer. Before each capture,
 * Channel.PlaceFinger picks the numbered finger presented, so matches and mismatches follow from
 * which number was enrolled under which name. Mode "s" answers carry SUCCESS and an org: member
 * id, while mode "n" answers carry the bionumber and found or matched flags. Channel also reports
 * port, Spire session and log state for the stop, close and logging tests.
 */
using System;
using System.IO;
using BioScan.Models;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BioScan.Tests
{
    /// <summary>The service's WebSocket jobs, from behind the licence check, as a page runs them.</summary>
    public class ServiceJobTests
    {
        /// <summary>
        /// The order fixes the finger numbers. EnrollTenFingers places finger i+1 for Fingers[i],
        /// so 1 is lt, 3 is lm, 4 is lr, 7 is ri, 8 is rr and 10 is rp, and the later tests rely on
        /// this.
        /// </summary>
        private static readonly string[] Fingers = { "lt", "li", "lm", "lr", "lp", "rt", "ri", "rm", "rr", "rp" };

        /// <summary>
        /// shift goes unchanged to every PlaceFinger call, so a later capture must use the same
        /// shift to present what was enrolled. The answer's text becomes the assert message,
        /// showing why a capture failed.
        /// </summary>
        private static void EnrollTenFingers(Page page, int shift = 0)
        {
            for (int i = 0; i < Fingers.Length; i++)
            {
                Channel.PlaceFinger(i + 1, shift);
                var answer = page.Send("enroll", "finger", new { finger = Fingers[i] });
                Assert.True(answer["success"] != null, answer.ToString());
            }
        }

        [Fact]
        public void ConnectGreetsWithVersionAndCommand()
        {
            using (var page = new Page())
            {
                Assert.False(string.IsNullOrEmpty((string)page.Greeting["Version"]));
                // The greeting's command is itself a JSON string, so it is parsed a second time
                // before action and target are read.
                var command = JObject.Parse((string)page.Greeting["command"]);
                Assert.Equal((int)Enums.SocketAction.DETAIL, (int)command["action"]);
                Assert.Equal((int)Enums.SocketTarget.HOST, (int)command["target"]);
            }
        }

        [Fact]
        public void EnrollHandAndFingers()
        {
            using (var page = new Page())
            {
                // Each hand answer reports both hands. Marking left unavailable shows left false
                // and right still true, and a later available=true turns left back on.
                var hand = page.Send("enroll", "hand", new { hand = "left", available = false });
                Assert.False((bool)hand["left"]);
                Assert.True((bool)hand["right"]);
                Assert.True((bool)page.Send("enroll", "hand", new { hand = "left", available = true })["left"]);

                Channel.PlaceFinger(1);
                var captured = page.Send("enroll", "finger", new { finger = "rt" });
                Assert.True((bool)captured["success"]);
                // This test requires a quality above 45 for a good capture.
                Assert.True((int)captured["quality"] > 45);

                Assert.True((bool)page.Send("enroll", "finger", new { finger = "li", skip = true, skipreason = "Bandaged" })["success"]);
                Page.AssertError(page.Send("enroll", "finger", new { finger = "ri" }), "Fingerprint already acquired");
            }
        }

        [Fact]
        public void EnrollFinishToMatcherThenIdentifyAndVerify()
        {
            // A fresh bionumber on each run keeps a person enrolled by an earlier run from
            // answering the identify.
            string bionumber = "BIO-" + Guid.NewGuid().ToString("N");
            using (var page = new Page())
            {
                EnrollTenFingers(page);
                var enrolled = page.Send("enroll", "finish", new { person = new { bionumber, nationalid = "ID-" + bionumber }, photo = "cGhvdG8=", sign = "" }, "n");
                Assert.Equal(bionumber, (string)enrolled["content"]);

                // Finger 3 was enrolled as lm, so identifying lm with it finds the new bionumber.
                // Finger 4, enrolled as lr, must then fail to verify as lm.
                Channel.PlaceFinger(3);
                var identified = page.Send("identify", "lm", null, "n");
                Assert.True((bool)identified["found"]);
                Assert.Equal(bionumber, (string)identified["bioid"]);

                // Verify looks the person up by the national id given at enrolment, not by
                // bionumber.
                var person = new { type = "nationalid", value = "ID-" + bionumber };
                Assert.True((bool)page.Send("verify", "lm", person, "n")["matched"]);
                Channel.PlaceFinger(4);
                Assert.False((bool)page.Send("verify", "lm", person, "n")["matched"]);
            }
        }

        [Fact]
        public void EnrollFinishToSpireThenVerify()
        {
            string nhif = "NHIF-" + Guid.NewGuid().ToString("N");
            using (var page = new Page())
            {
                EnrollTenFingers(page);
                var person = new { enrolltype = "principalfull", principalnhif = nhif, bionumber = "B-" + nhif, firstname = "Ann", surname = "Otieno", hospitalcode = "H001", hospital = "Central" };
                var registered = page.Send("enroll", "finish", new { person, photo = "cGhvdG8=" }, "s");
                Assert.Equal("SUCCESS", (string)registered["content"]);

                // Finger 7 was enrolled as ri and matches; finger 8, enrolled as rr, must not.
                Channel.PlaceFinger(7);
                Assert.True((bool)page.Send("verify", "ri", new { type = "principalnhif", value = nhif }, "s")["matched"]);
                Channel.PlaceFinger(8);
                Assert.False((bool)page.Send("verify", "ri", new { type = "principalnhif", value = nhif }, "s")["matched"]);
            }
        }

        [Fact]
        public void EnrollFinishToSpireThenIdentify()
        {
            string nhif = "NHIF-" + Guid.NewGuid().ToString("N");
            using (var page = new Page())
            {
                EnrollTenFingers(page, 3);
                var person = new { enrolltype = "principalfull", principalnhif = nhif, firstname = "Ann", surname = "Otieno" };
                Assert.Equal("SUCCESS", (string)page.Send("enroll", "finish", new { person, photo = "cGhvdG8=" }, "s")["content"]);

                // All ten fingers were enrolled with shift 3, so finger 10 with shift 3 is the
                // enrolled rp and is identified. The same finger with shift 5 must not be.
                Channel.PlaceFinger(10, 3);
                var identified = page.Send("identify", "rp", null, "s");
                Assert.Equal("SUCCESS", (string)identified["content"]);
                // The member id is org: followed by the principal's nhif.
                Assert.Equal("org:" + nhif, (string)identified["memberId"]);
                Channel.PlaceFinger(10, 5);
                Assert.NotEqual("SUCCESS", (string)page.Send("identify", "rp", null, "s")["content"]);
            }
        }

        [Fact]
        public void EnrollFinishToSpireForPartialAndDependantMembers()
        {
            string nhif = "NHIF-" + Guid.NewGuid().ToString("N");
            using (var page = new Page())
            {
                EnrollTenFingers(page);
                var partial = page.Send("enroll", "finish", new { person = new { enrolltype = "principalpartial", principalnhif = nhif, firstname = "Ann", surname = "Otieno" }, photo = "cGhvdG8=" }, "s");
                // A partial principal is keyed by the principal nhif, and a dependant by its own
                // dependantnhif, each after org:. An unknown enrolltype such as guest fails.
                Assert.Equal("org:" + nhif, (string)partial["memberId"]);
                var dependant = page.Send("enroll", "finish", new { person = new { enrolltype = "dependant", dependanttype = "child", principalnhif = nhif, dependantnhif = "D-" + nhif, firstname = "Tom", surname = "Otieno" }, photo = "cGhvdG8=" }, "s");
                Assert.Equal("org:D-" + nhif, (string)dependant["memberId"]);
                Page.AssertError(page.Send("enroll", "finish", new { person = new { enrolltype = "guest", principalnhif = nhif }, photo = "cGhvdG8=" }, "s"), "Failed spire enroll");
            }
        }

        [Fact]
        public void StoppingTheServiceStopsTheChannel()
        {
            using (new Page())
            {
                // After Stop, nothing may answer on the service port while the page is still open.
                Channel.Stop();
                Assert.False(Channel.Answers(MainConstants.PORT));
            }
        }

        [Fact]
        public void ErrorsAnswerAndFailuresAreLogged()
        {
            using (var page = new Page())
            {
                // An unknown action and an enroll with no target give the same error text, spelled
                // as the service spells it.
                Page.AssertError(page.Send("dance"), "Unkown Directive");
                Page.AssertError(page.Send("enroll"), "Unkown Directive");
                Page.AssertError(page.Send("enroll", "finger", new { finger = "lt", skip = true }), "Please provide a reason for skipping this finger");
            }
            // The log is read after the page is disposed, so the failed skip must already be in
            // records.log by then.
            Assert.Contains("Please provide a reason for skipping this finger", File.ReadAllText(Path.Combine(Channel.StubData, "records.log")));
        }

        [Fact]
        public void ClosingTheSocketClosesTheSpireSession()
        {
            // Not wrapped in using, since the test closes the page itself and then checks that the
            // Spire session opened for it has ended.
            var page = new Page();
            Assert.True(Channel.SpireSessionOpen(page.SpireSession));
            page.Close();
            Assert.False(Channel.SpireSessionOpen(page.SpireSession));
        }

        [Fact]
        public void ASecondPageTakesOverFromTheFirst()
        {
            // The first page stays open while the second connects. Closing the first must end only
            // its own Spire session and leave the second able to capture.
            var first = new Page();
            using (var second = new Page())
            {
                first.Close();
                Assert.False(Channel.SpireSessionOpen(first.SpireSession));
                Assert.True(Channel.SpireSessionOpen(second.SpireSession));
                Channel.PlaceFinger(1);
                Assert.True((bool)second.Send("enroll", "finger", new { finger = "rt" })["success"]);
            }
        }
    }
}
