/*
 * Checks the helpers and service rules that the jobs depend on: IniFile round trips, the
 * determinism of Encdec, the finger-skip and missing-hand limits, the checks enroll finish makes,
 * and that the data contracts keep their JSON key names. The enroll rules run through a Page
 * connection: Send carries each request, and AssertError compares the error text.
 */
using System;
using System.IO;
using BioScan.Jsons;
using BioScan.Spire;
using BioScan.Util;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BioScan.Tests
{
    /// <summary>The rules that the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void IniFileReadsWhatItWrites()
        {
            // A new Guid folder means neither the file nor its folder exists yet, so the first
            // Read shows that a missing file gives an empty string rather than an exception.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Bioscan.ini");
            var ini = new IniFile(path);
            Assert.Equal("", ini.Read("MAN", "NL"));

            ini.Write("MAN", "NL", "LIC-1");
            ini.Write("PATHS", "Bioscan", "/opt/Bioscan.exe");
            ini.Write("MAN", "LIC", "x");
            // Writing man/nl in lower case replaces the LIC-1 written under MAN/NL, and Man/Lic
            // then reads x, so sections and keys match regardless of case.
            ini.Write("man", "nl", "LIC-2");
            Assert.Equal("LIC-2", ini.Read("MAN", "NL"));
            Assert.Equal("x", ini.Read("Man", "Lic"));
            Assert.Equal("/opt/Bioscan.exe", ini.Read("PATHS", "Bioscan"));
            // A key is found only in its own section: Bioscan exists under PATHS but not under
            // MAN, and NL exists under MAN but not under OTHER.
            Assert.Equal("", ini.Read("MAN", "Bioscan"));
            Assert.Equal("", ini.Read("OTHER", "NL"));
        }

        [Fact]
        public void EncdecGivesTheSameTextForTheSameInput()
        {
            // The same input must always give the same text, so an encrypted value can be compared
            // with a stored one. Different input must give different text.
            Assert.Equal(Encdec.EncdecEncrypt("True"), Encdec.EncdecEncrypt("True"));
            Assert.NotEqual(Encdec.EncdecEncrypt("True"), Encdec.EncdecEncrypt("False"));
        }

        [Fact]
        public void ATenthSkipIsRefused()
        {
            using (var page = new Page())
            {
                // With the left hand marked unavailable, its five fingers count as skipped. The
                // four right-hand skips bring the total to nine, and skipping rp would make ten,
                // which is refused.
                page.Send("enroll", "hand", new { hand = "left", available = false });
                foreach (string finger in new[] { "rt", "ri", "rm", "rr" })
                    Assert.True((bool)page.Send("enroll", "finger", new { finger, skip = true, skipreason = "Amputated" })["success"]);
                Page.AssertError(page.Send("enroll", "finger", new { finger = "rp", skip = true, skipreason = "Amputated" }), "You are not allowed to skip anymore fingers");
            }
        }

        [Fact]
        public void MissingHandsAreRefused()
        {
            using (var page = new Page())
            {
                page.Send("enroll", "hand", new { hand = "left", available = false });
                // A finger on a hand marked unavailable cannot be captured. Marking the second
                // hand unavailable as well is refused, because no fingerprint would remain.
                Page.AssertError(page.Send("enroll", "finger", new { finger = "lt" }), "Cannot acquire fingerprint on missing finger");
                Page.AssertError(page.Send("enroll", "hand", new { hand = "right", available = false }), "No fingerprint available");
            }
        }

        [Fact]
        public void EnrollFinishNeedsPersonPhotoAndEveryFinger()
        {
            using (var page = new Page())
            {
                // The checks run in order: person, then photo, then the fingers from the left
                // thumb on. Each request therefore supplies every earlier part to reach the next
                // error.
                Page.AssertError(page.Send("enroll", "finish", new { photo = "cGhvdG8=" }, "n"), "Missing person details");
                Page.AssertError(page.Send("enroll", "finish", new { person = new { bionumber = "B1" } }, "n"), "Missing photo");
                Page.AssertError(page.Send("enroll", "finish", new { person = new { bionumber = "B1" }, photo = "cGhvdG8=" }, "n"), "Left thumb has not been enrolled");
            }
        }

        [Fact]
        public void ContractsKeepTheirWireNames()
        {
            // The keys in this JSON are the wire names. The asserts fail if the contracts stop
            // mapping them onto bionumber, enrolltype, the integer photowidth and photo.
            var payload = new Objectifier().enrollPayloadObject("{\"person\":{\"bionumber\":\"B1\",\"enrolltype\":\"dependant\",\"photowidth\":640},\"photo\":\"p\"}");
            Assert.Equal("B1", payload.person.bionumber);
            Assert.Equal("dependant", payload.person.enrolltype);
            Assert.Equal(640, payload.person.photowidth);
            Assert.Equal("p", payload.photo);

            var verify = new VerifyObject
            {
                sessionId = "S1",
                content = new VerifyBodyObject { memberId = "org:1", images = new FingersObject { image = new[] { new FingerprintObject { format = "WSQ", nistindex = 7, imagedata = "d" } } } }
            };
            // verifyString must write memberId and nistindex under content and images.image, and
            // verifyObject must read the same text back into the nested objects.
            var json = JObject.Parse(SpireStringifier.verifyString(verify));
            Assert.Equal("org:1", (string)json["content"]["memberId"]);
            Assert.Equal(7, (int)json["content"]["images"]["image"][0]["nistindex"]);
            Assert.Equal("d", SpireObjectifier.verifyObject(json.ToString()).content.images.image[0].imagedata);

            // A response's content is a plain string such as SUCCESS, unlike the request, whose
            // content is a VerifyBodyObject.
            var response = SpireObjectifier.responseObject("{\"sessionId\":\"S1\",\"content\":\"SUCCESS\",\"contentType\":\"CONFIRMATION\"}");
            Assert.Equal(new[] { "S1", "SUCCESS", "CONFIRMATION" }, new[] { response.sessionId, response.content, response.contentType });
        }
    }
}
