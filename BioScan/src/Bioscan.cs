/*
 * Captures fingerprints from a scanner through the Suprema SDK and sends them for enrollment,
 * identification or verification to one of two back ends, chosen by a dest code of "s" (the Spire
 * methods, WSQ images) or "n" (the Bioreg methods, ISO templates). The constructor initializes the
 * SDK and configures the first attached scanner. Enroll, Identify and Verify call Scan, which
 * starts a capture and spins until FingerScanEvent fills currentFinger and clears scanningDone.
 * Enrollment spans several calls: a hand request marks which hands exist, finger requests fill or
 * skip the ten slots in fingers, and a finish request needs every slot set. Failures are logged
 * through sendLogInfo and rethrown.
 */
using Suprema;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using BioScan.Jsons;
using BioScan.Spire;
using SuperSocket.WebSocket;
using System.Net;
using Microsoft.Win32;
using System.Web;

namespace BioScan
{
    /// <summary>
    /// One instance holds one scanner and one person's enrollment state. Scan, the capture callback
    /// and the enroll steps pass results through instance fields rather than return values, so the
    /// order in which they set and read those fields matters.
    /// </summary>
    class Bioscan
    {
        /// <summary>
        /// Created and initialized in Init and closed in Uninit. ListScanners and SetScanner read
        /// its Scanners collection, so Init must have succeeded before either runs.
        /// </summary>
        private UFScannerManager manager { get; set; }
        /// <summary>
        /// Shared log record; the public entry points set its task before work starts, and
        /// sendLogInfo overwrites its content and time on every log call.
        /// </summary>
        private LogInfo mainLogInfo { get; set; }
        /// <summary>
        /// Channel used by sendError to push error messages; it is assigned only when the
        /// constructor receives a non-null session.
        /// </summary>
        private WebSocketSession mainSession { get; set; }
        /// <summary>
        /// Snapshot of attached scanners taken once in the constructor; only the handle of the
        /// first entry is used to choose the active scanner.
        /// </summary>
        private List<SupremaScanner> scanners { get; set; }
        private List<FingerTypes> fingerTypes { get; set; }
        private List<TemplateTypes> templateTypes { get; set; }
        /// <summary>
        /// Session id checked to be non-blank in the constructor and copied into the sessionId of
        /// every Spire request envelope.
        /// </summary>
        private string spireSession { get; set; }
        /// <summary>
        /// Temp file path the capture callback writes the WSQ image to, reads back and deletes.
        /// Scan resets it to the same fixed name before each capture.
        /// </summary>
        private string wsqPath { get; set; }
        /// <summary>
        /// Created lazily by checkMatch on first use and reused for every later comparison until
        /// Uninit disposes it.
        /// </summary>
        private UFMatcher matcher { get; set; }
        /// <summary>
        /// The active scanner chosen by SetScanner; StopCapture, Scan and Uninit all act on it.
        /// </summary>
        private UFScanner scanner { get; set; }
        private UFS_STATUS scannerStatus { get; set; }
        private UFM_STATUS matcherStatus { get; set; }
        private UFE_STATUS extractorStatus { get; set; }
        /// <summary>
        /// The Net request objects are created on first use and then reused, so fields set by one
        /// call stay on the object until the next call overwrites them.
        /// </summary>
        private NetEnroll netEnroll { get; set; }
        private NetIdentify netIdentify { get; set; }
        private NetVerify netVerify { get; set; }
        /// <summary>
        /// The ten enrollment slots, kept across Enroll calls. Each slot holds a scanned print, a
        /// skip placeholder from skipFinger, or null when not yet done or cleared by a hand
        /// request.
        /// </summary>
        private PersonFingers fingers { get; set; }
        /// <summary>
        /// Which hands the person has. Enroll defaults both to true on its first call; the flags
        /// decide which slots receive skip placeholders and which finger codes may be scanned.
        /// </summary>
        private PersonHands hands { get; set; }
        /// <summary>
        /// Objectifier turns incoming JSON strings into request objects and Stringifier turns
        /// response objects back into strings and performs the HTTP posts.
        /// </summary>
        private Objectifier objectifier { get; set; }
        private Stringifier stringifier { get; set; }
        /// <summary>
        /// Filled by SetScanner from the chosen scanner and later copied into the Person sent by
        /// the "n" enrollment path.
        /// </summary>
        private DeviceInfo devInfo { get; set; }
        /// <summary>
        /// Result slot shared by Scan and FingerScanEvent: Scan clears it before capturing and
        /// returns whatever the callback stored there.
        /// </summary>
        private Fingerprint currentFinger { get; set; }
        /// <summary>
        /// Finger and template ids recorded by Scan so the callback, which only receives scanner
        /// event arguments, can stamp them onto the Fingerprint it builds.
        /// </summary>
        private int currentFingerId { get; set; }
        private int currentTemplateId { get; set; }
        /// <summary>
        /// Wait flag: Scan sets it to 1 and spins while it is above 0; the callback, or a failed
        /// start, sets it to 0 to release the wait.
        /// </summary>
        private int scanningDone { get; set; }
        /// <summary>
        /// Stop request flag: StopCapture sets it to 3, which makes the callback end the capture
        /// without taking a print; Scan sets it back to 0 once its wait ends.
        /// </summary>
        private int stopScanningDone { get; set; }

        /// <summary>
        /// Pairs a template byte array with the length of the template inside it, because the array
        /// can be longer than the template itself.
        /// </summary>
        private class MatcherTemplate
        {
            public byte[] fpTemplate { get; set; }
            public int fpSize { get; set; }
            /// <summary>
            /// Copies the bytes into a new array of the same length, so the pair never shares
            /// storage with the caller's array.
            /// </summary>
            public MatcherTemplate(byte[] fpTemplate, int fpSize)
            {
                this.fpSize = fpSize;
                this.fpTemplate = new byte[fpTemplate.Length];
                System.Array.Copy(fpTemplate, this.fpTemplate, fpTemplate.Length);
            }
        }

        // constructor
        public Bioscan(List<FingerTypes> fingerTypes, List<TemplateTypes> templateTypes, WebSocketSession session, string spireInitSession, LogInfo logInfo)
        {
            // Init runs before any argument check, so an SDK failure is reported first even when
            // the other arguments are also bad.
            if (!Init())
            {
                throw new Exception("Failed to initialize fingerprint scanner module.");
            }

            // The finger and template type lists must be present because fingerTypeConvert and
            // templateTypeConvert iterate them on every scan.
            if (fingerTypes == null)
            {
                throw new Exception("Failed to initialize basic settings. Please check your internet connection");
            }

            if (templateTypes == null)
            {
                throw new Exception("Failed to initialize basic settings Please check your internet connection");
            }

            // A null, empty or whitespace-only session is refused; the trimmed check means "   "
            // fails as well.
            if (spireInitSession == null || "".Equals(spireInitSession.Trim()))
            {
                throw new Exception("Invalid user session");
            }
            spireSession = spireInitSession;
            // ListScanners returns null when no scanner is attached, which the check below turns
            // into the "Could not find" error.
            scanners = ListScanners();
            objectifier = new Objectifier();
            stringifier = new Stringifier();
            // devInfo must exist before SetScanner runs, because SetScanner writes the chosen
            // scanner's serial, type and ids into it.
            devInfo = new DeviceInfo();
            this.fingerTypes = fingerTypes;
            this.templateTypes = templateTypes;

            if (scanners == null || scanners.Count <= 0)
            {
                throw new Exception("Could not find any fingerprint scanner module");
            }
            // The handle is stored as a long in SupremaScanner and cast back to IntPtr here to
            // index manager.Scanners.
            if(!SetScanner((IntPtr)scanners[0].scanhandle))
            {
                throw new Exception("Could not pick a fingerprint scanner module");
            }
            
            if (session != null)
            {
                mainSession = session;
            }
            // Temp directory plus a fixed file name; every capture reuses this one file.
            wsqPath = Path.GetTempPath() + "file.wsq";
            // mainLogInfo is assigned last, so none of the constructor's failures above go through
            // sendLogInfo.
            mainLogInfo = logInfo;
        }

        /// <summary>
        /// Handles one step of a multi-call enrollment chosen by args, which must be a name of
        /// EnrollCommandArgs: hand, finger or finish. data carries that step's JSON, and dest is
        /// only read by finish. Returns a serialized response, or throws after logging the message
        /// for most failures.
        /// </summary>
        public string Enroll(string args, string data, string dest)
        {
            mainLogInfo.task = "Enrollment";
            // Enum.IsDefined with a string checks for an exact, case-sensitive member name, so
            // "Hand" or " hand" are rejected as unknown.
            if (!Enum.IsDefined(typeof(MainConstants.EnrollCommandArgs), args))
            {
                string error = "Unknown finger type";
                sendLogInfo(mainLogInfo, error);
                throw new Exception(error);
            }

            // First call defaults to both hands present, so finger steps can run without a prior
            // hand request.
            if (hands == null)
            {
                this.hands = new PersonHands
                {
                    left = true,
                    right = true,
                };
            }

            if (fingers == null)
            {
                fingers = new PersonFingers();
            }

            // handle enroll hand, which denotes valid fingers on person
            if (MainConstants.EnrollCommandArgs.hand.ToString().Equals(args))
            {
                var hand = new EnrollHandResponse();
                // A null result from the parser means the hand JSON could not be read and the step
                // is refused.
                var hd = objectifier.enrollHandObject(data);

                if (hd == null)
                {
                    string error = "Unknown hand initialization request";
                    sendLogInfo(mainLogInfo, error);
                    throw new Exception(error);
                }

                // Only the exact strings "left" and "right" change a flag; any other hand value
                // changes neither, yet both hands' slots are still rewritten below.
                if (hd.hand == "left")
                {
                    hands.left = hd.available;
                }

                if (hd.hand == "right")
                {
                    hands.right = hd.available;
                }

                // set invalid fingers
                if (!hands.left)
                {
                    // A missing hand gets skip placeholders in all five of its slots, so finish
                    // treats them as done and canSkip counts them toward its limit.
                    fingers.lt = skipFinger(MainConstants.EnrollDataArgs.lt.ToString(), "Missing left fingerprints");
                    fingers.li = skipFinger(MainConstants.EnrollDataArgs.li.ToString(), "Missing left fingerprints");
                    fingers.lm = skipFinger(MainConstants.EnrollDataArgs.lm.ToString(), "Missing left fingerprints");
                    fingers.lr = skipFinger(MainConstants.EnrollDataArgs.lr.ToString(), "Missing left fingerprints");
                    fingers.lp = skipFinger(MainConstants.EnrollDataArgs.lp.ToString(), "Missing left fingerprints");
                }
                else if (hands.left){
                    // An available hand has its five slots reset to null, which also discards
                    // prints captured for it earlier. Example: a request with hand "right" and
                    // available false leaves hands.left true, so all left slots are cleared as
                    // well as the right ones being marked skipped.
                    fingers.lt = null;
                    fingers.li = null;
                    fingers.lm = null;
                    fingers.lr = null;
                    fingers.lp = null;
                }

                if (!hands.right)
                {
                    fingers.rt = skipFinger(MainConstants.EnrollDataArgs.rt.ToString(), "Missing right fingerprints");
                    fingers.ri = skipFinger(MainConstants.EnrollDataArgs.ri.ToString(), "Missing right fingerprints");
                    fingers.rm = skipFinger(MainConstants.EnrollDataArgs.rm.ToString(), "Missing right fingerprints");
                    fingers.rr = skipFinger(MainConstants.EnrollDataArgs.rr.ToString(), "Missing right fingerprints");
                    fingers.rp = skipFinger(MainConstants.EnrollDataArgs.rp.ToString(), "Missing right fingerprints");
                }
                else if (hands.right)
                {
                    fingers.rt = null;
                    fingers.ri = null;
                    fingers.rm = null;
                    fingers.rr = null;
                    fingers.rp = null;
                }

                // The placeholders are already written when this throws, and hands stays with both
                // flags false, so later finger and finish steps fail until a hand request makes a
                // hand available again.
                if (!hands.left && !hands.right)
                {
                    string error = "Cannot proceed with enrollment. No fingerprint available";
                    sendLogInfo(mainLogInfo, error);
                    throw new Exception(error);
                }
                hand.success = true;
                hand.left = hands.left;
                hand.right = hands.right;
                return stringifier.enrollHandResponseString(hand);
            }

            // handle enroll fingerprint, meant for plain fingerprint capture
            if (MainConstants.EnrollCommandArgs.finger.ToString().Equals(args))
            {
                var response = new EnrollResponse();
                // Parses the requested finger code, the skip flag and the skip reason from data.
                var finger = objectifier.enrollFingerObject(data);

                // Repeats the both-hands-missing rule because a finger step can follow a failed
                // hand step.
                if (hands != null && !hands.left && !hands.right)
                {
                    string error = "Cannot proceed with enrollment. No fingerprint available";
                    sendLogInfo(mainLogInfo, error);
                    throw new Exception(error);
                }

                if (finger == null)
                {
                    string error = "Unknown fingerprint scan request";
                    sendLogInfo(mainLogInfo, error);
                    throw new Exception(error);
                }

                // Finger codes begin with l or r, and that first letter decides which hand flag
                // must be true before the finger may be captured.
                if (finger.finger.StartsWith("l") && !hands.left)
                {
                    string error = "Cannot acquire fingerprint on missing finger";
                    sendLogInfo(mainLogInfo, error);
                    throw new Exception(error);
                }

                if (finger.finger.StartsWith("r") && !hands.right)
                {
                    string error = "Cannot acquire fingerprint on missing finger";
                    sendLogInfo(mainLogInfo, error);
                    throw new Exception(error);
                }

                // canSkip turns false once nine slots are skipped, so after nine skips another
                // skip is refused while scanning a finger is still allowed.
                if (!canSkip(fingers) && finger.skip)
                {
                    string error = "You are not allowed to skip anymore fingers";
                    sendLogInfo(mainLogInfo, error);
                    throw new Exception(error);
                }

                // Cleared so that a print from an earlier call is never carried into this step.
                currentFinger = null;

                // Every exception thrown inside this try is rethrown with an "Enroll Exception: "
                // prefix, so such errors are logged once plain and once again with the prefix.
                try
                {
                    //lets start the scanner capture
                    if (finger.skip)
                    {
                        // ensure scanner is stopped before processing
                        var stop = false;
                        // Repeats StopCapture until it reports the scanner idle or its abort
                        // returned OK, before the skip is recorded.
                        do
                        {
                            stop = StopCapture();
                        } while (!stop);

                        if (finger.skipreason == null || "".Equals(finger.skipreason.Trim()))
                        {
                            string error = "Please provide a reason for skipping this finger";
                            sendLogInfo(mainLogInfo, error);
                            throw new Exception(error);
                        }

                        // The placeholder stores the resolved finger id and the caller's reason,
                        // with no image data.
                        currentFinger = skipFinger(finger.finger, finger.skipreason);
                    }
                    else
                    {
                        // Scan blocks until the callback produces a print; the finger id comes
                        // from fingerTypes and the template id from the templateTypes entry
                        // matched for "iso".
                        currentFinger = Scan(fingerTypeConvert(finger.finger), templateTypeConvert("iso"));
                    }

                    if (currentFinger == null)
                    {
                        string error = "Failed to process fingerprint";
                        sendLogInfo(mainLogInfo, error);
                        throw new Exception(error);
                    }

                    // Only scanned prints are checked: the new ISO template is compared with every
                    // other non-skipped slot, so one finger presented under two names is rejected,
                    // while rescanning the same slot is allowed.
                    if (!finger.skip && checkExists(new MatcherTemplate(Convert.FromBase64String(currentFinger.fpiso), currentFinger.fpisosize), finger.finger, fingers))
                    {
                        string error = "Fingerprint already acquired";
                        sendLogInfo(mainLogInfo, error);
                        throw new Exception(error);
                    }

                    response.success = true;
                    // The quality returned is the image quality score measured by the callback,
                    // not the extractor's enroll quality.
                    response.quality = currentFinger.fpquality;

                    // assign the fingerprint to correct finger slots
                    if (MainConstants.EnrollDataArgs.lt.ToString().Equals(finger.finger))
                    {
                        // Each code matches at most one of these tests, so the print lands in a
                        // single slot, replacing any earlier print or skip placeholder stored
                        // there.
                        fingers.lt = currentFinger;
                    }

                    if (MainConstants.EnrollDataArgs.li.ToString().Equals(finger.finger))
                    {
                        fingers.li = currentFinger;
                    }

                    if (MainConstants.EnrollDataArgs.lm.ToString().Equals(finger.finger))
                    {
                        fingers.lm = currentFinger;
                    }

                    if (MainConstants.EnrollDataArgs.lr.ToString().Equals(finger.finger))
                    {
                        fingers.lr = currentFinger;
                    }

                    if (MainConstants.EnrollDataArgs.lp.ToString().Equals(finger.finger))
                    {
                        fingers.lp = currentFinger;
                    }


                    if (MainConstants.EnrollDataArgs.rt.ToString().Equals(finger.finger))
                    {
                        fingers.rt = currentFinger;
                    }

                    if (MainConstants.EnrollDataArgs.ri.ToString().Equals(finger.finger))
                    {
                        fingers.ri = currentFinger;
                    }

                    if (MainConstants.EnrollDataArgs.rm.ToString().Equals(finger.finger))
                    {
                        fingers.rm = currentFinger;
                    }

                    if (MainConstants.EnrollDataArgs.rr.ToString().Equals(finger.finger))
                    {
                        fingers.rr = currentFinger;
                    }

                    if (MainConstants.EnrollDataArgs.rp.ToString().Equals(finger.finger))
                    {
                        fingers.rp = currentFinger;
                    }

                    return stringifier.enrollResponseString(response);
                }
                catch (Exception exp)
                {
                    string error = "Enroll Exception: " + exp.Message;
                    sendLogInfo(mainLogInfo, error);
                    throw new Exception(error);
                }
            }

            // handle enroll finish, post data request to server

            if (MainConstants.EnrollCommandArgs.finish.ToString().Equals(args))
            {
                // hands is never null here after the defaults above, so this blocks finish
                // whenever a hand request marked both hands missing.
                if (hands != null && !hands.left && !hands.right)
                {
                    string error = "Cannot proceed with enrollment. No fingerprint available";
                    sendLogInfo(mainLogInfo, error);
                    throw new Exception(error);
                }
                Console.WriteLine("Finishing Enroll");

                // check finger existence
                if (fingers == null)
                {
                    throw new Exception("No fingers have been enrolled");
                }

                // check person enroll data
                var epayload = objectifier.enrollPayloadObject(data);
                // The finish data must parse and carry a person object and a non-blank photo
                // before any slot is checked.
                if (epayload == null)
                {
                    throw new Exception("Failed to read person details");
                }
                if (epayload.person == null)
                {
                    throw new Exception("Missing person details");
                }
                if (epayload.photo == null || "".Equals(epayload.photo.Trim()))
                {
                    throw new Exception("Missing photo");
                }

                // lets validate finger set
                if (fingers.lt == null)
                {
                    // Every slot must be non-null, either scanned or a skip placeholder; the first
                    // empty one, checked from left thumb through right pinky, names the error.
                    throw new Exception("Left thumb has not been enrolled");
                }

                if (fingers.li == null)
                {
                    throw new Exception("Left index has not been enrolled");
                }

                if (fingers.lm == null)
                {
                    throw new Exception("Left middle has not been enrolled");
                }

                if (fingers.lr == null)
                {
                    throw new Exception("Left ring has not been enrolled");
                }

                if (fingers.lp == null)
                {
                    throw new Exception("Left pinky has not been enrolled");
                }

                if (fingers.rt == null)
                {
                    throw new Exception("Right thumb has not been enrolled");
                }

                if (fingers.ri == null)
                {
                    throw new Exception("Right index has not been enrolled");
                }

                if (fingers.rm == null)
                {
                    throw new Exception("Right middle has not been enrolled");
                }

                if (fingers.rr == null)
                {
                    throw new Exception("Right ring has not been enrolled");
                }

                if (fingers.rp == null)
                {
                    throw new Exception("Right pinky has not been enrolled");
                }

                // netEnroll is reused, so a second finish on the same instance overwrites the
                // previous request's fields.
                if (netEnroll == null)
                {
                    netEnroll = new NetEnroll();
                }
                // dest is trimmed and compared ignoring case, so " S " selects this branch; a null
                // dest throws before any branch is chosen.
                if (string.Equals(dest.Trim(), "s", StringComparison.OrdinalIgnoreCase))
                {
                    // A new PersonFingers holding the same Fingerprint objects is passed on, so
                    // SpireEnroll reads exactly the slots validated above.
                    var spfngs = new PersonFingers();
                    spfngs.lt = fingers.lt;
                    spfngs.li = fingers.li;
                    spfngs.lm = fingers.lm;
                    spfngs.lr = fingers.lr;
                    spfngs.lp = fingers.lp;
                    spfngs.rt = fingers.rt;
                    spfngs.ri = fingers.ri;
                    spfngs.rm = fingers.rm;
                    spfngs.rr = fingers.rr;
                    spfngs.rp = fingers.rp;
                    // The top-level photo is copied into the person first, so the MainPerson built
                    // next carries it as its photo field.
                    epayload.person.photo = epayload.photo;

                    var sp = new MainPerson()
                    {
                        bionumber = epayload.person.bionumber,
                        principalnhif = epayload.person.principalnhif,
                        dependantnhif = epayload.person.dependantnhif,
                        dependanttype = epayload.person.dependanttype,
                        enrolltype = epayload.person.enrolltype,
                        nationalid = epayload.person.nationalid,
                        phonenumber = epayload.person.phonenumber,
                        dateofbirth = epayload.person.dateofbirth,
                        sex = epayload.person.sex,
                        branchcode = epayload.person.branchcode,
                        firstname = epayload.person.firstname,
                        surname = epayload.person.surname,
                        othername = epayload.person.othername,
                        countycode = epayload.person.countycode,
                        regcentercode = epayload.person.regcentercode,
                        employercode = epayload.person.employercode,
                        insurancetype = epayload.person.insurancetype,
                        addedby = epayload.person.addedby,
                        dateadded = epayload.person.dateadded,
                        location = epayload.person.location,
                        regcenter = epayload.person.regcenter,
                        addedbyid = epayload.person.addedbyid,
                        photo = epayload.person.photo,
                        phototype = epayload.person.phototype,
                        photowidth = epayload.person.photowidth,
                        photolength = epayload.person.photolength,
                        hospitalcode = epayload.person.hospitalcode,
                        hospital = epayload.person.hospital,
                    };
                    // SpireEnroll picks the payload shape from enrolltype and returns the server's
                    // raw response string.
                    return SpireEnroll(sp, spfngs);
                }

                if (string.Equals(dest.Trim(), "n", StringComparison.OrdinalIgnoreCase))
                {
                    var person = new Person();
                    // Device identity comes from devInfo, filled by SetScanner when the scanner
                    // was chosen.
                    person.deviceid = devInfo.deviceid;
                    person.devicemodel = devInfo.devicemodel;
                    person.devicename = devInfo.devicename;
                    person.devicemanufacturer = devInfo.devicemanufacturer;
                    person.deviceproduct = devInfo.deviceproduct;
                    person.bionumber = epayload.person.bionumber;
                    person.principalnhif = epayload.person.principalnhif;
                    person.dependantnhif = epayload.person.dependantnhif;
                    person.nationalid = epayload.person.nationalid;
                    person.branchcode = epayload.person.branchcode;
                    person.regcentercode = epayload.person.regcentercode;
                    person.principal = epayload.person.principal;
                    person.addedby = epayload.person.addedby;
                    // dateadded is sent empty, and the desktop, tablet, branch and hospital flags
                    // are fixed values for this client rather than taken from the payload.
                    person.dateadded = "";
                    person.location = epayload.person.location;
                    person.desktop = true;
                    person.tablet = false;
                    person.branch = false;
                    person.hospital = true;

                    netEnroll.person = person;
                    netEnroll.photo = epayload.photo;
                    netEnroll.sign = epayload.sign;
                    netEnroll.lt = fingers.lt;
                    netEnroll.li = fingers.li;
                    netEnroll.lm = fingers.lm;
                    netEnroll.lr = fingers.lr;
                    netEnroll.lp = fingers.lp;
                    netEnroll.rt = fingers.rt;
                    netEnroll.ri = fingers.ri;
                    netEnroll.rm = fingers.rm;
                    netEnroll.rr = fingers.rr;
                    netEnroll.rp = fingers.rp;
                    // The request carries the person, photo, signature and all ten slot objects;
                    // the raw reply is returned unchanged.
                    return BioregEnroll(netEnroll);
                }

                // Any dest other than s or n, after trimming, ends here after all validation has
                // passed.
                string error1 = "Unknown enroll mode";
                sendLogInfo(mainLogInfo, error1);
                throw new Exception(error1);

            }
            // Reached only when args is a defined EnrollCommandArgs name other than hand, finger
            // or finish.
            throw new Exception("Unkown Directive");
        }

        /// <summary>
        /// Captures one print and sends it for a one-to-many search. The scan uses finger and
        /// template ids 0; findex only sets the index sent to the server, through
        /// fingerTypeConvert. dest "s" sends the WSQ image and "n" the ISO template.
        /// </summary>
        public string Identify(string findex, string dest)
        {
            mainLogInfo.task = "Identification";
            try
            {
                // The scan runs before dest is examined, so an unknown dest still triggers a
                // capture first.
                currentFinger = Scan(0, 0);
                if (currentFinger == null)
                {
                    throw new Exception("Failed to process fingerprint");
                }

                // Reused across calls; fp and index are overwritten on each identification.
                if (netIdentify == null)
                {
                    netIdentify = new NetIdentify();
                }

                if (string.Equals(dest.Trim(), "s", StringComparison.OrdinalIgnoreCase))
                {
                    netIdentify.fp = currentFinger.fpwsq;
                    netIdentify.index = fingerTypeConvert(findex);
                    return SpireIdentify(netIdentify);
                }

                if (string.Equals(dest.Trim(), "n", StringComparison.OrdinalIgnoreCase))
                {
                    netIdentify.fp = currentFinger.fpiso;
                    netIdentify.index = fingerTypeConvert(findex);
                    return BioregIdentify(netIdentify);
                }
            }catch(Exception e)
            {
                // Everything above, including a null dest, reaches the caller as "Identify
                // Exception: " plus the inner message.
                string error = "Identify Exception: " + e.Message;
                sendLogInfo(mainLogInfo, error);
                throw new Exception(error);
            }

            // Reached when dest is neither s nor n, after the capture has already run.
            throw new Exception("Unkown Directive");
        }

        /// <summary>
        /// Scans the finger named by args and checks it against one identity given by the type and
        /// value in data. Unlike Identify, the data check runs before scanning, so a blank request
        /// never starts a capture.
        /// </summary>
        public string Verify(string args, string data, string dest)
        {
            mainLogInfo.task = "Verification";
            try
            {
                // Null or blank data throws inside the try, so the caller sees "Verify Exception:
                // Unkown Directive".
                if (data == null || string.Equals(data.Trim(), "", StringComparison.OrdinalIgnoreCase))
                {
                    throw new Exception("Unkown Directive");
                }
                var verify = objectifier.verifyFingerObject(data);

                // The scanned print is stamped with the converted finger id and the template id
                // matched for "iso".
                currentFinger = Scan(fingerTypeConvert(args), templateTypeConvert("iso"));
                if (currentFinger == null)
                {
                    string error = "Failed to process fingerprint";
                    sendLogInfo(mainLogInfo, error);
                    throw new Exception(error);
                }

                if (netVerify == null)
                {
                    netVerify = new NetVerify();
                }

                // type and value are copied before dest is checked, so both back ends receive the
                // same identity fields.
                netVerify.type = verify.type;
                netVerify.value = verify.value;

                if (string.Equals(dest.Trim(), "s", StringComparison.OrdinalIgnoreCase))
                {
                    // The Spire path sends the Base64 WSQ image, while the Bioreg path below sends
                    // the Base64 ISO template.
                    netVerify.fp = currentFinger.fpwsq;
                    netVerify.index = fingerTypeConvert(args);
                    return SpireSingleVerify(netVerify);
                }

                if (string.Equals(dest.Trim(), "n", StringComparison.OrdinalIgnoreCase))
                {
                    netVerify.fp = currentFinger.fpiso;
                    netVerify.index = fingerTypeConvert(args);
                    return BioregVerify(netVerify);
                }
            }catch(Exception e)
            {
                string error = "Verify Exception: " + e.Message;
                sendLogInfo(mainLogInfo, error);
                throw new Exception(error);
            }

            throw new Exception("Unkown Directive");
        }

        /// <summary>
        /// Returns true at once when the scanner is idle. Otherwise it sets stopScanningDone to 3
        /// before aborting, so a callback that still fires ends the capture instead of taking a
        /// print; the result is whether AbortCapturing returned OK. Requires scanner to be set.
        /// </summary>
        public bool StopCapture()
        {
            if (!scanner.IsCapturing)
            {
                return true;
            }
            stopScanningDone = 3;
            return scanner.AbortCapturing() == UFS_STATUS.OK;
        }

        /**
         * SPIRE SERVER COMMUTICATION METHODS
         * 
         */
        private string SpireSingleVerify(NetVerify verify)
        {
            // Builds a single-image verify request nested as fingerprint, image array, body and
            // envelope, keyed by a fresh GUID transaction id and spireSession; memberId is "org:"
            // followed by the verify value.
            mainLogInfo.task = "Spire Verification";
            // generate globally unique id

            var transid = Guid.NewGuid().ToString();

            // build fingerprint
            var fingerprint = new FingerprintObject()
            {
                format = "WSQ",
                nistindex = verify.index,
                imagedata = verify.fp,
            };

            // build fprint array
            var fprints = new FingersObject()
            {
                image = new FingerprintObject[1],
            };
            // The image array has exactly one slot, holding the WSQ print with its finger index.
            fprints.image[0] = fingerprint;

            // build verify payload content
            var tcontent = new VerifyBodyObject
            {
                images = fprints,
                internalContent = null,
                internalType = "C",
                memberId = "org:" + verify.value,
                contentType = "EXTERNAL_CLIENT",
            };

            // build payload
            var payload = new VerifyObject()
            {
                transactionId = transid,
                sessionId = spireSession,
                sequence = SpireConstants.SEQUENCE_INT,
                content = tcontent,
                contentType = "EXTERNAL_CLIENT",
                internalContent = null,
                internalType = "C",
            };

            // stringify the payload
            var payloadString = SpireStringifier.verifyString(payload);
            OutputFile("verifypost.json", payloadString);
            // verify person
            var url = new Uri("https://members.example:8080/member-rest/rest/publicapi/verifyperson");
            Console.WriteLine("SPIRE URL: https://members.example:8080/member-rest/rest/publicapi/verifyperson");
            var resp = new VerifyResponse();
            ResponseObject tresponse = null;
            try
            {
                // A WebException is rethrown as a new WebException carrying only the message;
                // other exceptions from the post or the response parsing pass through unchanged.
                tresponse = SpireObjectifier.responseObject(stringifier.httpSendToServer(url, MainConstants.HttpActions.POST.ToString(), payloadString, "",""));
            }
            catch (WebException e)
            {
                string error = e.Message;
                sendLogInfo(mainLogInfo, error);
                throw new WebException(error);
            }

            // A match needs both trimmed fields to be exact: content "SUCCESS" and contentType
            // "CONFIRMATION". Anything else is reported as unmatched, and the request together
            // with that result is logged.
            if(tresponse.content.Trim().Equals("SUCCESS") && tresponse.contentType.Trim().Equals("CONFIRMATION"))
            {
                resp.bionumber = "someBioNumber";
                resp.matched = true;
            }
            else
            {
                resp.bionumber = "none";
                resp.matched = false;
                sendLogInfo(mainLogInfo, payloadString + "\n" + stringifier.verifyResponseString(resp));
            }
            // The caller receives this client's own VerifyResponse serialization, not the server's
            // raw reply.
            return stringifier.verifyResponseString(resp);
        }

        /// <summary>
        /// Chooses one of three payload shapes by the trimmed enrolltype: "principalfull",
        /// "principalpartial" or "dependant", compared case-sensitively; any other value throws
        /// "Failed spire enroll". All layers of one request share the same transid GUID, and the
        /// raw server reply is returned.
        /// </summary>
        private string SpireEnroll(MainPerson enroll, PersonFingers fingers)
        {
            var transid = Guid.NewGuid().ToString();
            var spireurl = new Uri("https://members.example:8080/member-rest/rest/publicapi/registerMember");

            // Full principal: biographics with a residential address type, policy, face image and
            // all ten prints, with complete and includefp both true.
            if ("principalfull".Equals(enroll.enrolltype.Trim()))
            {
                mainLogInfo.task = "Spire Enrollment";
                // member registration begins
                
                // build preferred facility
                var ofc = new PreferredFacilityObject
                {
                    code = enroll.hospitalcode,
                    name = enroll.hospital,
                    other = null,
                };

                // build member biographics
                var biographics = new BiographicsObject()
                {
                    surname = enroll.surname,
                    firstnames = enroll.firstname,
                    otherNames1 = enroll.othername,
                    dateOfBirth = enroll.dateofbirth,
                    registeredPublicPersonId = "",
                    legacyId = enroll.principalnhif,
                    secondaryPublicId = enroll.bionumber, // map to bionumbber and save this biometric enrollment here
                    gender = enroll.sex,
                    addressType = "PRIMARY_RESIDENTIAL",
                    addressLoctation = "",
                    addressPostcode = "",
                    addressDetail = "",
                    citizenshipID = enroll.nationalid,
                    passportID = null,
                    mobileNo = enroll.phonenumber,
                    preferredFacility = ofc,
                    incomplete = false,
                    pending = false,
                    valid = true,
                    dependentHierarchy = 0,
                    dependent = false,
                    principal = true,
                    spouse = false,
                };

                // build member policy
                var policy = new PolicyObject()
                {
                    groupId = null,
                    employerCode = enroll.employercode,
                    appointmentDate = null,
                    payrollNumber = null,
                    dutyStation = null,
                    insuranceType = enroll.insurancetype,
                    preferredFacility = ofc,
                    workCounty = enroll.countycode,
                    countyDevolved = enroll.countycode,
                    ministryDepartment = null,
                    sponsorCode = null,
                    payment = null,
                };

                // build fingers
                var frt = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.rt.fpwsq,
                    nistindex = fingers.rt.fingerid,
                };
                // Each finger object carries the slot's Base64 WSQ image and its fingerid as
                // nistindex; a skipped slot supplies an empty image together with the id resolved
                // by skipFinger.
                var fri = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.ri.fpwsq,
                    nistindex = fingers.ri.fingerid,
                };
                var frm = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.rm.fpwsq,
                    nistindex = fingers.rm.fingerid,
                };
                var frr = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.rr.fpwsq,
                    nistindex = fingers.rr.fingerid,
                };
                var frp = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.rp.fpwsq,
                    nistindex = fingers.rp.fingerid,
                };
                var flt = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.lt.fpwsq,
                    nistindex = fingers.lt.fingerid,
                };
                var fli = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.li.fpwsq,
                    nistindex = fingers.li.fingerid,
                };
                var flm = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.lm.fpwsq,
                    nistindex = fingers.lm.fingerid,
                };
                var flr = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.lr.fpwsq,
                    nistindex = fingers.lr.fingerid,
                };
                var flp = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.lp.fpwsq,
                    nistindex = fingers.lp.fingerid,
                };

                // build face image
                var face = new FacialObject()
                {
                    Data = enroll.photo,
                    Height = enroll.photolength,
                    Width = enroll.photowidth,
                    ImageType = "JPG",
                };

                // build fingerprints arr
                var fprints = new ExplicitFingersObject
                {
                    explicitFingers = new FingerprintsEnrollObject[10],
                };
                // Array order is right thumb through right pinky, then left thumb through left
                // pinky.
                fprints.explicitFingers[0] = frt;
                fprints.explicitFingers[1] = fri;
                fprints.explicitFingers[2] = frm;
                fprints.explicitFingers[3] = frr;
                fprints.explicitFingers[4] = frp;
                fprints.explicitFingers[5] = flt;
                fprints.explicitFingers[6] = fli;
                fprints.explicitFingers[7] = flm;
                fprints.explicitFingers[8] = flr;
                fprints.explicitFingers[9] = flp;

                // build member data
                var prim = new MemberFullObject()
                {
                    biographics = biographics,
                    transactionId = transid,
                    registration_date = enroll.dateadded,
                    registration_center = enroll.regcentercode,
                    registration_officer_name = enroll.addedby,
                    registration_officer_id = enroll.addedbyid,
                    registration_station = enroll.regcenter,
                    facial = face,
                    fingerprints = fprints,
                    signature = null,
                    supportDocumentation = null,
                };

                // build content
                var content = new EnrollPrincipalFullContentObject()
                {
                    transactionId = transid,
                    complete = true,
                    principalMemberId = "org:" + enroll.principalnhif,
                    includefp = true,
                    forupdate = false,
                    policy = policy,
                    memberData = prim,
                };

                // build principal object
                var principal = new EnrollPrincipalFullObject()
                {
                    transactionId = transid,
                    sessionId = spireSession,
                    sequence = SpireConstants.SEQUENCE_INT,
                    content = content,
                    internalContent = null,
                    contentType = "EXTERNAL_CLIENT",
                    internalType = "C",
                };

                // stringify the principal string
                var principalString = SpireStringifier.enrollPrincipalFullString(principal);
                OutputFile("postfull.json", principalString);

                // send to respective server url
                try
                {
                    // Only WebException is caught here and rethrown as a plain Exception with the
                    // same message.
                    var response = stringifier.httpSendToServer(spireurl, MainConstants.HttpActions.POST.ToString(), principalString, "", "");
                    Console.WriteLine(response);
                    return response;
                }
                catch (WebException e)
                {
                    string error = e.Message;
                    sendLogInfo(mainLogInfo, error);
                    throw new Exception(error);
                }
            }
            else if ("principalpartial".Equals(enroll.enrolltype.Trim()))
            {
                // principal member partial enroll
                // build preferred facility
                var ofc = new PreferredFacilityObject
                {
                    code = enroll.hospitalcode,
                    name = enroll.hospital,
                    other = null,
                };

                // build member biographics
                var biographics = new BiographicsObject()
                {
                    surname = enroll.surname,
                    firstnames = enroll.firstname,
                    otherNames1 = enroll.othername,
                    dateOfBirth = enroll.dateofbirth,
                    registeredPublicPersonId = "",
                    legacyId = enroll.principalnhif,
                    secondaryPublicId = enroll.bionumber, // map to bionumbber and save this biometric enrollment here
                    gender = enroll.sex,
                    addressType = "",
                    addressLoctation = "",
                    addressPostcode = "",
                    addressDetail = "",
                    citizenshipID = enroll.nationalid,
                    passportID = null,
                    mobileNo = enroll.phonenumber,
                    preferredFacility = ofc,
                    incomplete = true,
                    pending = false,
                    valid = true,
                    dependentHierarchy = 0,
                    dependent = false,
                    principal = true,
                    spouse = false,
                };

                // build member policy
                var policy = new PolicyObject()
                {
                    groupId = null,
                    employerCode = enroll.employercode,
                    appointmentDate = null,
                    payrollNumber = null,
                    dutyStation = null,
                    insuranceType = enroll.insurancetype,
                    preferredFacility = ofc,
                    workCounty = enroll.countycode,
                    countyDevolved = enroll.countycode,
                    ministryDepartment = null,
                    sponsorCode = null,
                    payment = null,
                };
                
                // build principal member
                var prim = new MemberPartialObject()
                {
                    biographics = biographics,
                    transactionId = transid,
                    registration_date = enroll.dateadded,
                    registration_center = enroll.regcentercode,
                    registration_officer_name = enroll.addedby,
                    registration_officer_id = enroll.addedbyid,
                    registration_station = enroll.regcenter,
                };

                // build contents
                var content = new EnrollPrincipalPartialContentObject()
                {
                    transactionId = transid,
                    complete = false,
                    principalMemberId = "org:" + enroll.principalnhif,
                    includefp = false,
                    forupdate = false,
                    policy = policy,
                    memberData = prim,
                };

                // build principal object
                var principal = new EnrollPrincipalPartialObject()
                {
                    transactionId = transid,
                    sessionId = spireSession,
                    sequence = SpireConstants.SEQUENCE_INT,
                    content = content,
                    internalContent = null,
                    contentType = "EXTERNAL_CLIENT",
                    internalType = "C",
                };

                // stringify the principal string
                var principalString = SpireStringifier.enrollPrincipalPartialString(principal);
                // Partial principal: biographics marked incomplete and a policy only; complete and
                // includefp are false and no face or fingerprint objects are built, so the
                // captured slots are not sent.
                OutputFile("postpartial.json", principalString);

                // send to respective server url
                try
                {
                    Console.WriteLine("Enrolling spire principall partial");
                    var response = stringifier.httpSendToServer(spireurl, MainConstants.HttpActions.POST.ToString(), principalString, "", "");
                    Console.WriteLine(response);
                    // The server's reply text is returned as-is to the caller of Enroll.
                    return response;
                }
                catch (WebException e)
                {
                    string error = e.Message;
                    sendLogInfo(mainLogInfo, error);
                    throw new Exception(error);
                }
            }
            else if ("dependant".Equals(enroll.enrolltype.Trim()))
            {
                // dependant enroll
                // build preferred facility
                var ofc = new PreferredFacilityObject
                {
                    code = enroll.hospitalcode,
                    name = enroll.hospital,
                    other = null,
                };

                // build member biographics
                var biographics = new BiographicsObject()
                {
                    surname = enroll.surname,
                    firstnames = enroll.firstname,
                    otherNames1 = enroll.othername,
                    dateOfBirth = enroll.dateofbirth,
                    registeredPublicPersonId = "",
                    legacyId = enroll.principalnhif,
                    secondaryPublicId = enroll.bionumber, // map to bionumbber and save this biometric enrollment here
                    gender = enroll.sex,
                    addressType = "",
                    addressLoctation = "",
                    addressPostcode = "",
                    addressDetail = "",
                    citizenshipID = enroll.nationalid,
                    passportID = null,
                    mobileNo = enroll.phonenumber,
                    preferredFacility = ofc,
                    incomplete = false,
                    pending = false,
                    valid = true,
                };
                // dependanttype "spouse" sets hierarchy 1 and the spouse flag, "child" sets
                // hierarchy 2; any other value leaves both as the object's defaults. Equals here
                // is case-sensitive.
                if (enroll.dependanttype.Equals("spouse"))
                {
                    biographics.dependentHierarchy = 1;
                    biographics.spouse = true;
                }

                if (enroll.dependanttype.Equals("child"))
                {
                    biographics.dependentHierarchy = 2;
                    biographics.spouse = false;
                }
                // Every dependant is sent with dependent true and principal false, whatever
                // dependanttype held.
                biographics.dependent = true;
                biographics.principal = false;

                // build fingers
                var frt = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.rt.fpwsq,
                    nistindex = fingers.rt.fingerid,
                };
                var fri = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.ri.fpwsq,
                    nistindex = fingers.ri.fingerid,
                };
                var frm = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.rm.fpwsq,
                    nistindex = fingers.rm.fingerid,
                };
                var frr = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.rr.fpwsq,
                    nistindex = fingers.rr.fingerid,
                };
                var frp = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.rp.fpwsq,
                    nistindex = fingers.rp.fingerid,
                };
                var flt = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.lt.fpwsq,
                    nistindex = fingers.lt.fingerid,
                };
                var fli = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.li.fpwsq,
                    nistindex = fingers.li.fingerid,
                };
                var flm = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.lm.fpwsq,
                    nistindex = fingers.lm.fingerid,
                };
                var flr = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.lr.fpwsq,
                    nistindex = fingers.lr.fingerid,
                };
                var flp = new FingerprintsEnrollObject()
                {
                    format = "WSQ",
                    imagedata = fingers.lp.fpwsq,
                    nistindex = fingers.lp.fingerid,
                };

                // build face image
                var face = new FacialObject()
                {
                    Data = enroll.photo,
                    Height = enroll.photolength,
                    Width = enroll.photowidth,
                    ImageType = enroll.phototype,
                };

                // build fingerprints arr
                var fprints = new ExplicitFingersObject
                {
                    explicitFingers = new FingerprintsEnrollObject[10],
                };
                // Same right-then-left order as the principalfull array; unlike that branch, the
                // face ImageType comes from enroll.phototype instead of a fixed "JPG".
                fprints.explicitFingers[0] = frt;
                fprints.explicitFingers[1] = fri;
                fprints.explicitFingers[2] = frm;
                fprints.explicitFingers[3] = frr;
                fprints.explicitFingers[4] = frp;
                fprints.explicitFingers[5] = flt;
                fprints.explicitFingers[6] = fli;
                fprints.explicitFingers[7] = flm;
                fprints.explicitFingers[8] = flr;
                fprints.explicitFingers[9] = flp;

                // build member data
                var prim = new MemberFullObject()
                {
                    biographics = biographics,
                    transactionId = transid,
                    registration_date = enroll.dateadded,
                    registration_center = enroll.regcentercode,
                    registration_officer_name = enroll.addedby,
                    registration_officer_id = enroll.addedbyid,
                    registration_station = enroll.regcenter,
                    facial = face,
                    fingerprints = fprints,
                    signature = null,
                    supportDocumentation = null,
                };

                // build content
                var content = new EnrollDependantContentObject()
                {
                    transactionId = transid,
                    complete = true,
                    principalMemberId = "org:" + enroll.principalnhif,
                    memberId = "org:" + enroll.dependantnhif,
                    includefp = true,
                    forupdate = false,
                    memberData = prim,
                };

                // build principal object
                var principal = new EnrollDependantObject()
                {
                    transactionId = transid,
                    sessionId = spireSession,
                    sequence = SpireConstants.SEQUENCE_INT,
                    content = content,
                    internalContent = null,
                    contentType = "EXTERNAL_CLIENT",
                    internalType = "C",
                };

                // stringify the principal string
                var principalString = SpireStringifier.enrollDependantString(principal);
                OutputFile("dependantenroll.json", principalString);

                // send to respective server url

                try
                {
                    // The dependant request carries memberId from dependantnhif and
                    // principalMemberId from principalnhif, both prefixed with "org:", and has no
                    // policy object.
                    var response = stringifier.httpSendToServer(spireurl, MainConstants.HttpActions.POST.ToString(), principalString, "", "");
                    Console.WriteLine(response);
                    return response;
                }
                catch (WebException e)
                {
                    string error = e.Message;
                    sendLogInfo(mainLogInfo, error);
                    throw new Exception(error);
                }
            }
            else
            {
                // Reached for any enrolltype other than the three values above, after trimming.
                string error = "Failed spire enroll";
                sendLogInfo(mainLogInfo, error);
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Builds the same nested image envelope as SpireSingleVerify but with memberId "?" and
        /// without the envelope's contentType fields, posts it to the same URL, and returns the raw
        /// reply unparsed.
        /// </summary>
        private string SpireIdentify(NetIdentify identify)
        {
            mainLogInfo.task = "Spire Identification";
            // generate transid
            var transid = Guid.NewGuid().ToString();

            // build fingerprint
            var fingerprint = new FingerprintObject()
            {
                format = "WSQ",
                nistindex = identify.index,
                imagedata = identify.fp,
            };
            // Writes the whole Base64 WSQ image to the console.
            Console.WriteLine(fingerprint.imagedata);
            // build fprint array
            var fprints = new FingersObject()
            {
                image = new FingerprintObject[1],
            };
            fprints.image[0] = fingerprint;

            // build identify payload content
            var tcontent = new VerifyBodyObject
            {
                images = fprints,
                internalContent = null,
                internalType = "C",
                memberId = "?",
                contentType = "EXTERNAL_CLIENT",
            };

            // build payload
            var payload = new IdentifyObject()
            {
                transactionId = transid,
                sessionId = spireSession,
                sequence = SpireConstants.SEQUENCE_INT,
                content = tcontent,
            };

            // stringify the payload
            var payloadString = SpireStringifier.identifyString(payload);
            OutputFile("identifypost.json", payloadString);

            // verify person
            var url = new Uri("https://members.example:8080/member-rest/rest/publicapi/verifyperson");

            try
            {
                // Only WebException is caught and rethrown as a plain Exception with the same
                // message.
                return stringifier.httpSendToServer(url, MainConstants.HttpActions.POST.ToString(), payloadString, "", "");
            }
            catch (WebException e)
            {
                string error = e.Message;
                sendLogInfo(mainLogInfo, error);
                throw new Exception(error);
            }
        }

        /*
         * BIOREG SERVER COMMUNICATION METHODS
         */

        private string BioregVerify(NetVerify verify)
        {
            // Serializes the NetVerify, holding the ISO template, finger index and identity type
            // and value, posts it and returns the raw reply; the request and the reply are logged
            // even when the post succeeds.
            mainLogInfo.task = "Bioreg Verification";
            var verifyString = stringifier.netVerifyString(verify);
            var url = new Uri("https://matcher.example:3037/matcher/verify");
            try
            {
                var response = stringifier.httpSendToServer(url, MainConstants.HttpActions.POST.ToString(), verifyString, "", "");
                sendLogInfo(mainLogInfo, verifyString + "\n" + response);
                return response;
            }
            catch (WebException e)
            {
                string error = e.Message;
                sendLogInfo(mainLogInfo, error);
                throw new Exception(error);
            }
        }
        
        /// <summary>
        /// Serializes the whole NetEnroll, carrying the person, photo, signature and ten
        /// Fingerprint slots, posts it and returns the raw reply.
        /// </summary>
        private string BioregEnroll(NetEnroll enroll)
        {
            mainLogInfo.task = "Bioreg Enrollment";
            var enrollString = stringifier.netEnrollString(enroll);
            OutputFile("bioenroll.json", enrollString);
            var url = new Uri("https://matcher.example:3037/matcher/enroll");

            try
            {
                return stringifier.httpSendToServer(url, MainConstants.HttpActions.POST.ToString(), enrollString, "", "");
            }
            catch (WebException e)
            {
                string error = e.Message;
                sendLogInfo(mainLogInfo, error);
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Serializes the NetIdentify holding the ISO template and finger index, posts it and
        /// returns the raw reply; only WebException is rewrapped.
        /// </summary>
        private string BioregIdentify(NetIdentify identify)
        {
            mainLogInfo.task = "Bioreg Identification";
            var identifyString = stringifier.netIdentifyString(identify);
            var url = new Uri("https://matcher.example:3037/matcher/identify");

            try
            {
                return stringifier.httpSendToServer(url, MainConstants.HttpActions.POST.ToString(), identifyString, "", "");
            }
            catch (WebException e)
            {
                string error = e.Message;
                sendLogInfo(mainLogInfo, error);
                throw new Exception(error);
            }
        }

        /// <summary>
        /// Creates the scanner manager and initializes it. A status of -201 from Init gets one
        /// Update call, and true comes back only if that Update returns OK; any other non-OK status
        /// gives false. Example: Init OK gives true; Init -201 then Update OK gives true; Init -201
        /// then Update failing gives false.
        /// </summary>
        private bool Init()
        {
            manager = new UFScannerManager(null);
            UFS_STATUS status = manager.Init();
            if (status == UFS_STATUS.OK || (int)status == -201)
            {
                if ((int)status == -201)
                {
                    status = manager.Update();
                    if (status == UFS_STATUS.OK)
                    {
                        return true;
                    }
                }
                if (status == UFS_STATUS.OK)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The result reflects the last status assigned: manager.Uninit when a manager exists,
        /// otherwise the AbortCapturing result. Example: the abort fails but manager.Uninit returns
        /// OK, so true is returned.
        /// </summary>
        public bool Uninit()
        { 
            UFS_STATUS status = UFS_STATUS.OK;

            if(scanner != null)
            {
                //stop scanner
                StopCapture();

                // reset device status
                status = scanner.AbortCapturing();
            }
            
            if(matcher != null)
            {
                // Releases the matcher only if checkMatch ever created it.
                matcher.Dispose();
            }
            
            if (manager != null)
            {
                // close the scanner manager
                status = manager.Uninit();
            }
            
            if (status == UFS_STATUS.OK)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the handle, ID, type text and company ID of each attached scanner into
        /// SupremaScanner records. Returns null rather than an empty list when none are attached,
        /// which the constructor treats as no scanner present.
        /// </summary>
        private List<SupremaScanner> ListScanners()
        {
            if ((manager.Scanners.Count <= 0) || (manager == null))
            {
                return null;
            }
            var tscanners = new List<SupremaScanner>();
            for (int i = 0; i < manager.Scanners.Count; i++)
            {
                var supscan = new SupremaScanner();
                // The native handle is widened to long for storage and is cast back to IntPtr when
                // the scanner is chosen.
                supscan.scanhandle = (long)manager.Scanners[i].Handle;
                supscan.scanid = manager.Scanners[i].ID;
                supscan.scannertype = Jsons.Stringifier.scannerTypesString(manager.Scanners[i].ScannerType);
                supscan.companyid = manager.Scanners[i].CompanyID;
                tscanners.Add(supscan);
            }
            return tscanners;
        }

        /// <summary>
        /// Looks the scanner up by its native handle, records its identity in devInfo, then applies
        /// fixed capture settings. Returns false when there is no manager or no scanner for that
        /// handle.
        /// </summary>
        private bool SetScanner(IntPtr handle)
        {
            if (manager == null)
            {
                return false;
            }
            scanner = manager.Scanners[handle];
            if (scanner == null)
            {
                return false;
            }

            // assign device info
            devInfo.deviceid = scanner.Serial;
            // devicename and deviceproduct both receive the scanner ID.
            devInfo.devicemodel = scanner.ScannerType.ToString();
            devInfo.devicename = scanner.ID;
            devInfo.devicemanufacturer = scanner.CompanyID;
            devInfo.deviceproduct = scanner.ID;

            // add device config
            scanner.Timeout = 0;
            // Fixed capture settings follow: brightness, sensitivity, core detection, template
            // size and type from MainConstants, SIF use, and the DetectFake and LFDType levels;
            // nothing else in this class changes them, so every later capture uses them.
            scanner.Brightness = 100;
            scanner.Sensitivity = 5;
            scanner.DetectCore = true;
            scanner.TemplateSize = MainConstants.DEFAULT_TEMPLATESIZE;
            scanner.nTemplateType = (int)MainConstants.DEFAULT_TEMPLATETYPE;
            scanner.UseSIF = true;
            scanner.DetectFake = 5;
            scanner.LFDType = 1;

            return true;
        }

        /// <summary>
        /// Runs one blocking capture. It records the ids for the callback, clears the image buffer,
        /// stops any running capture, binds FingerScanEvent, starts capturing and spins on
        /// scanningDone until it drops to 0. Returns the callback's Fingerprint, null if the
        /// capture ended without one, or null without capturing when StopCapture fails.
        /// </summary>
        private Fingerprint Scan(int fingerId, int templateId)
        {
            currentFingerId = fingerId;
            currentTemplateId = templateId;
            string err = null;
            if (scanner == null)
            {
                err = "Scanner not found";
                sendLogInfo(mainLogInfo, err);
                throw new Exception(err);
            }

            // first clear the buffer
            scannerStatus = scanner.ClearCaptureImageBuffer();
            // A failed buffer clear throws with the scanner's status message, and no capture is
            // started.
            if (scannerStatus != UFS_STATUS.OK)
            {
                err = Jsons.Stringifier.scannerMessagesString(scannerStatus);
                sendLogInfo(mainLogInfo, err);
                throw new Exception(err);
            }

            // initialize tempfile
            wsqPath = Path.GetTempPath() + "file.wsq";

            // start scanning routine
            currentFinger = null;

            // Any running capture is stopped first, so StartCapturing below is issued to an idle
            // scanner.
            if (StopCapture())
            {
                scanningDone = 1; // turn off after fingerprint is detected
                scanner.CaptureEvent += FingerScanEvent; // bind start capture event
                // If the start fails, the error goes out through sendError, and the flag reset on
                // the next line lets the wait below end at once with no print.
                scannerStatus = scanner.StartCapturing();
                if (scannerStatus != UFS_STATUS.OK)
                {
                    sendError("error", Jsons.Stringifier.scannerMessagesString(scannerStatus));
                    scanningDone = 0; // no capture runs, so no callback would end the wait
                }
                // The loop body is empty; only FingerScanEvent or the start-failure branch above
                // change scanningDone.
                do
                {
                } while (scanningDone > 0);
                scanner.CaptureEvent -= FingerScanEvent; // unbind, so the next scan binds it once
                // Clears any stop request left by StopCapture, so it cannot carry over past this
                // capture.
                stopScanningDone = 0;
                return currentFinger;
            }
            return null;
        }

        /**
         * BIOMETRIC HELPERS
         */

        private bool checkExists(MatcherTemplate fp, string finger, PersonFingers pfp)
        {
            // Returns true when fp matches any stored slot other than the named finger, ignoring
            // null and skipped slots. Each stored Base64 ISO template is decoded with its recorded
            // size and passed to checkMatch, and the first match ends the search. Null arguments
            // or a null candidate template give false.
            if (fp == null)
            {
                return false;
            }
            if (finger == null)
            {
                return false;
            }
            if(pfp == null)
            {
                return false;
            }
            if(fp.fpTemplate == null)
            {
                return false;
            }   

            // temp store fingers
            var temps = new List<MatcherTemplate>();
            if (pfp.lt != null)
            {
                // The slot being enrolled and skipped slots are left out, so rescanning a finger
                // compares it only against the other filled slots.
                if (!finger.Trim().Equals(MainConstants.EnrollDataArgs.lt.ToString()) && !pfp.lt.skip)
                {
                    temps.Add(new MatcherTemplate(Convert.FromBase64String(pfp.lt.fpiso), pfp.lt.fpisosize));
                }
            }

            if (pfp.li != null)
            {
                if (!finger.Trim().Equals(MainConstants.EnrollDataArgs.li.ToString()) && !pfp.li.skip)
                {
                    temps.Add(new MatcherTemplate(Convert.FromBase64String(pfp.li.fpiso), pfp.li.fpisosize));
                }
            }

            if (pfp.lm != null)
            {
                if (!finger.Trim().Equals(MainConstants.EnrollDataArgs.lm.ToString()) && !pfp.lm.skip)
                {
                    temps.Add(new MatcherTemplate(Convert.FromBase64String(pfp.lm.fpiso), pfp.lm.fpisosize));
                }
            }

            if (pfp.lr != null)
            {
                if (!finger.Trim().Equals(MainConstants.EnrollDataArgs.lr.ToString()) && !pfp.lr.skip)
                {
                    temps.Add(new MatcherTemplate(Convert.FromBase64String(pfp.lr.fpiso), pfp.lr.fpisosize));
                }
            }

            if (pfp.lp != null)
            {
                if (!finger.Trim().Equals(MainConstants.EnrollDataArgs.lp.ToString()) && !pfp.lp.skip)
                {
                    temps.Add(new MatcherTemplate(Convert.FromBase64String(pfp.lp.fpiso), pfp.lp.fpisosize));
                }
            }

            if (pfp.rt != null)
            {
                if (!finger.Trim().Equals(MainConstants.EnrollDataArgs.rt.ToString()) && !pfp.rt.skip)
                {
                    temps.Add(new MatcherTemplate(Convert.FromBase64String(pfp.rt.fpiso), pfp.rt.fpisosize));
                }
            }

            if (pfp.ri != null)
            {
                if (!finger.Trim().Equals(MainConstants.EnrollDataArgs.ri.ToString()) && !pfp.ri.skip)
                {
                    temps.Add(new MatcherTemplate(Convert.FromBase64String(pfp.ri.fpiso), pfp.ri.fpisosize));
                }
            }

            if (pfp.rm != null)
            {
                if (!finger.Trim().Equals(MainConstants.EnrollDataArgs.rm.ToString()) && !pfp.rm.skip)
                {
                    temps.Add(new MatcherTemplate(Convert.FromBase64String(pfp.rm.fpiso), pfp.rm.fpisosize));
                }
            }

            if (pfp.rr != null)
            {
                if (!finger.Trim().Equals(MainConstants.EnrollDataArgs.rr.ToString()) && !pfp.rr.skip)
                {
                    temps.Add(new MatcherTemplate(Convert.FromBase64String(pfp.rr.fpiso), pfp.rr.fpisosize));
                }
            }

            if (pfp.rp != null)
            {
                if (!finger.Trim().Equals(MainConstants.EnrollDataArgs.rp.ToString()) && !pfp.rp.skip)
                {
                    temps.Add(new MatcherTemplate(Convert.FromBase64String(pfp.rp.fpiso), pfp.rp.fpisosize));
                }
            }

            // now iterate over temp fingers to detect match
            bool match = false;
            // With no comparable slots the list is empty and false is returned, as on the first
            // scanned finger.
            foreach (var tf in temps)
            {
                match = checkMatch(tf.fpTemplate, tf.fpSize, fp.fpTemplate, fp.fpSize);
                if (match)
                {
                    break;
                }
            }

            return match;
        }

        private bool checkMatch(byte[] oTemp, int oTempSize, byte[] iTemp, int iTempSize)
        {
            // True only when both templates are non-null, both sizes are positive, and VerifyEx
            // returns OK with matched set; any matcher error counts as no match.
            var status = false;

            if (oTemp != null && iTemp != null && oTempSize > 0 && iTempSize > 0)
            {
                // The matcher is created on first use with the template type from MainConstants
                // and kept for later comparisons.
                if(matcher == null)
                {
                    matcher = new UFMatcher();
                    matcher.nTemplateType = (int)MainConstants.DEFAULT_MATCHERTEMPLATETYPE;
                }

                bool matched;
                float score;
                // The stored slot template is passed first and the new candidate second; the score
                // is only printed to the console.
                var matchStatus = matcher.VerifyEx(oTemp, oTempSize, iTemp, iTempSize, out score, out matched);
                if(matchStatus == UFM_STATUS.OK)
                {
                    status = matched;
                    Console.WriteLine("Matching score: " + score);
                }
            }
            return status;
        }

        private bool canSkip(PersonFingers pfp)
        {
            // Counts slots whose Fingerprint has skip set, including placeholders written for a
            // missing hand, and returns true while fewer than nine are skipped. Example: a missing
            // left hand gives five skips, so four more may be skipped; at nine no further skip is
            // allowed. A null argument gives false.
            if(pfp == null)
            {
                return false;
            }
            var skips = 0;
            if (pfp.lt != null)
            {
                if (pfp.lt.skip)
                {
                    skips++;
                }
            }

            if (pfp.li != null)
            {
                if (pfp.li.skip)
                {
                    skips++;
                }
            }

            if (pfp.lm != null)
            {
                if (pfp.lm.skip)
                {
                    skips++;
                }
            }

            if (pfp.lr != null)
            {
                if (pfp.lr.skip)
                {
                    skips++;
                }
            }

            if (pfp.lp != null)
            {
                if (pfp.lp.skip)
                {
                    skips++;
                }
            }

            if (pfp.rt != null)
            {
                if (pfp.rt.skip)
                {
                    skips++;
                }
            }

            if (pfp.ri != null)
            {
                if (pfp.ri.skip)
                {
                    skips++;
                }
            }

            if (pfp.rm != null)
            {
                if (pfp.rm.skip)
                {
                    skips++;
                }
            }

            if (pfp.rr != null)
            {
                if (pfp.rr.skip)
                {
                    skips++;
                }
            }

            if (pfp.rp != null)
            {
                if (pfp.rp.skip)
                {
                    skips++;
                }
            }

            return skips < 9;
        }

        private Fingerprint skipFinger(string finger, string skipReason)
        {
            // Builds a placeholder print with the resolved finger id, empty ISO and WSQ data, zero
            // sizes, zero template id and zero quality, skip set and the reason kept, so finish
            // accepts the slot and checkExists and canSkip recognise it.
            var sf = new Fingerprint()
            {
                fingerid = fingerTypeConvert(finger),
                templateid = 0,
                fpiso = "",
                fpisosize = 0,
                fpquality = 0,
                fpwsq = "",
                fpwsqsize = 0,
                skip = true,
                skipreason = skipReason,
            };
            return sf;
        }

        /**
         * MISCELLANEOUS METHODS
         */

        private int fingerTypeConvert(string input)
        {
            // Returns the id of the fingerTypes entry whose trimmed shortname equals the trimmed
            // input, for the ten codes lt through rp. Any other input, or a code with no matching
            // entry, yields 11. Example: input " ri " with an entry of shortname "ri" and id 7
            // returns 7.
            var id = 11;
            foreach(var f in fingerTypes)
            {
                if ("lt".Equals(input.Trim()) && "lt".Equals(f.shortname.Trim()))
                {
                    id = f.id;
                    break;
                }

                if ("li".Equals(input.Trim()) && "li".Equals(f.shortname.Trim()))
                {
                    id = f.id;
                    break;
                }

                if ("lm".Equals(input.Trim()) && "lm".Equals(f.shortname.Trim()))
                {
                    id = f.id;
                    break;
                }

                if ("lr".Equals(input.Trim()) && "lr".Equals(f.shortname.Trim()))
                {
                    id = f.id;
                    break;
                }

                if ("lp".Equals(input.Trim()) && "lp".Equals(f.shortname.Trim()))
                {
                    id = f.id;
                    break;
                }

                if ("rt".Equals(input.Trim()) && "rt".Equals(f.shortname.Trim()))
                {
                    id = f.id;
                    break;
                }

                if ("ri".Equals(input.Trim()) && "ri".Equals(f.shortname.Trim()))
                {
                    id = f.id;
                    break;
                }

                if ("rm".Equals(input.Trim()) && "rm".Equals(f.shortname.Trim()))
                {
                    id = f.id;
                    break;
                }

                if ("rr".Equals(input.Trim()) && "rr".Equals(f.shortname.Trim()))
                {
                    id = f.id;
                    break;
                }

                if ("rp".Equals(input.Trim()) && "rp".Equals(f.shortname.Trim()))
                {
                    id = f.id;
                    break;
                }
            }
            return id;
        }

        private int templateTypeConvert(string input)
        {
            // Maps "iso" to the entry with shortname "iso2" and "ansi" to the entry with shortname
            // "ants378"; any other input, or no such entry, yields 11.
            var id = 11;
            foreach (var t in templateTypes)
            {
                if ("iso".Equals(input.Trim()) && "iso2".Equals(t.shortname.Trim()))
                {
                    id = t.id;
                    break;
                }

                if ("ansi".Equals(input.Trim()) && "ants378".Equals(t.shortname.Trim()))
                {
                    id = t.id;
                    break;
                }
            }
            return id;
        }

        private void sendError(string type, string errorMessage)
        {
            // Builds an ErrorResponse with status "ERROR", the given type and message, and an
            // unpadded local timestamp in day-month-year hour:minute:second:millisecond order.
            var error = new ErrorResponse();
            DateTime dt = DateTime.Now;
            error.type = type;
            error.message = errorMessage;
            error.status = "ERROR";
            error.timestamp = dt.Day.ToString() + "-" + dt.Month.ToString() + "-" + dt.Year.ToString() + " " + dt.Hour.ToString() + ":" + dt.Minute.ToString() + ":" + dt.Second.ToString() + ":" + dt.Millisecond.ToString();

            if (error != null)
            {
                // Sends the serialized error over mainSession, which is set only when the
                // constructor received a session.
                mainSession.Send(stringifier.errorResponseString(error));
            }
        }

        private void OutputFile(string name, string payload)
        {
        }

        private void sendLogInfo(LogInfo info, string error)
        {
            // Overwrites content and time on the LogInfo passed in, which callers supply as the
            // shared mainLogInfo with its task already set, wraps it as an "error" LogRequest and
            // hands it to Stringifier.addlog.
            var now = DateTime.Now;
            var year = now.Year.ToString();
            var month = now.Month.ToString();
            var date = now.Day.ToString();
            var hour = now.Hour.ToString();
            var minute = now.Minute.ToString();
            var second = now.Second.ToString();
            // Regex.Unescape turns escape sequences such as \n inside the message into the
            // characters they stand for before the message is stored.
            info.content = Regex.Unescape(error);
            // Unpadded local time in year-month-day hour:minute:second order, without
            // milliseconds.
            info.time = year + "-" + month + "-" + date + " " + hour + ":" + minute + ":" + second;
            var infoString = stringifier.logInfoString(info);
            var logRequest = new LogRequest
            {
                data = infoString,
                type = "error",
            };
            var logrString = stringifier.logRequestString(logRequest);
            Stringifier.addlog(logrString, "", "");
        }

        /*
         * WEIRD SCANNER CALLBACKS, DONT TOUCH OR ITLL BREAK MY HEART
        */
        
        /**
          * Capture event bound to scanner start method
          * this is called as soon as scanner starts and stops of finger on button
          * The returned value must be 0 to stop the capture event callback or 1 to resume the callback
         */
        public int FingerScanEvent(Object sender, UFScannerCaptureEventArgs e)
        {
            // Runs for each capture event while capturing; returning 1 keeps capturing, 0 stops
            // it, and setting scanningDone to 0 releases Scan. A pending stop request ends the
            // capture with no print. A frame with a finger is converted and scored, and above
            // quality 45 it is saved as WSQ, extracted as a template and stored in currentFinger.
            var ufs = (UFScanner)sender;
            int width, height, quality;
            int enrollQuality = 0, isoLength = 0;
            // Template buffer of DEFAULT_BUFFERSIZE bytes; fpiso later encodes the whole buffer,
            // and fpisosize records how many leading bytes ExtractEx actually filled.
            Byte[] isoBuffer = new byte[MainConstants.DEFAULT_BUFFERSIZE];
            // step 0 - set default callback return to resume capturing
            int ret = 1;

            // step 0.2 stop processing when stop scanning is called
            if (stopScanningDone == 3)
            {
                // A stop request ends the capture even when no finger is on the sensor, leaving
                // currentFinger null for Scan.
                scanningDone = 0;
                ret = 0;
            }

            else
                // step 1 - check whether finger is on scanner
                if (e.FingerOn)
                {
                    // step 1.2 stop processing when stop scanning is called
                    if (stopScanningDone == 3)
                    {
                        scanningDone = 0;
                        ret = 0;
                    }

                    else
                    {
                        // step 2 - extract fingerprint using LoadImageFromBMPBuffer
                        Byte[] extractBytes = new Byte[e.ImageFrame.Width * e.ImageFrame.Height];
                        // The out parameter replaces the array allocated just above with the image
                        // bytes produced by the extractor.
                        extractorStatus = UFExtractor.LoadImageFromBMPBuffer(e.ImageFrame, out extractBytes, out width, out height);
                        if (extractorStatus != UFE_STATUS.OK)
                        {
                            sendError("error", Jsons.Stringifier.extractorMessageString(extractorStatus));
                        }

                        // step 3 - get the quality of the fingerprint
                        scannerStatus = ufs.GetFPQuality(extractBytes, width, height, out quality);
                        // Quality is computed from the converted image; a failed call is reported,
                        // and the threshold test below then skips the frame.
                        if (scannerStatus != UFS_STATUS.OK)
                        {
                            sendError("error", Jsons.Stringifier.scannerMessagesString(scannerStatus));
                        }

                        // step 4 - good enough
                        if (quality > 45 && scannerStatus == UFS_STATUS.OK)
                        {
                            // save to wsq file
                            scannerStatus = ufs.SaveCaptureImageBufferToWSQ(wsqPath, 1f);
                            if (scannerStatus != UFS_STATUS.OK)
                            {
                                sendError("error", Jsons.Stringifier.scannerMessagesString(scannerStatus));
                                // no file to read: end the capture without a finger
                                scanningDone = 0;
                                return 0;
                            }

                            // read the file
                            byte[] wsqData = File.ReadAllBytes(wsqPath);

                            // extract template to byte buffer
                            scannerStatus = ufs.ExtractEx(MainConstants.DEFAULT_BUFFERSIZE, isoBuffer, out isoLength, out enrollQuality);
                            if (scannerStatus != UFS_STATUS.OK)
                            {
                                sendError("error", Jsons.Stringifier.scannerMessagesString(scannerStatus));
                            }

                            // currentFinger is replaced on every frame above the quality
                            // threshold, so the last accepted frame is the one Scan returns.
                            currentFinger = new Fingerprint
                            {
                                fpiso = Convert.ToBase64String(isoBuffer),
                                fpisosize = isoLength,
                                fpwsqsize = wsqData.Length,
                                fpquality = quality,
                                fpwsq = Convert.ToBase64String(wsqData),
                                fingerid = currentFingerId,
                                templateid = currentTemplateId,
                                skip = false,
                                skipreason = "",
                            };
                            // The temp file is deleted and both buffers are zeroed after the
                            // Base64 strings were built, so the stored strings keep their content.
                            File.Delete(wsqPath);
                            Array.Clear(isoBuffer, 0, isoBuffer.Length);
                            Array.Clear(wsqData, 0, wsqData.Length);

                            // assign finger and turn off the capture process
                            if (enrollQuality > 45)
                            {
                                // Capture stops only when the extractor's enroll quality is also
                                // above 45; otherwise the stored print stays and capturing
                                // continues. Example: image quality 60 with enroll quality 40
                                // keeps capturing, while 60 and 50 ends the wait.
                                scanningDone = 0;
                                ret = 0;
                            }
                        }
                    }// done sectioning
                }
                // Frames without a finger, below the quality threshold, or with a failed quality
                // call return 1, so capturing goes on.
                return ret;
        }
        
        /**
          * Stop Capture event bound to scanner start method
          * this is called as soon as scanner starts and stops of finger on button
          * The returned value must be 0 to stop the capture event callback or 1 to resume the callback
         */

        public int StopScannerEvent(Object sender, UFScannerCaptureEventArgs e)
        {
            // Stop variant of the capture callback: returns 0 and clears stopScanningDone once the
            // scanner reports idle or an abort returns OK, otherwise 1 so it runs again.
            int ret = 1;
            UFScanner ufs = (UFScanner)sender;

            if (!ufs.IsCapturing)
            {
                stopScanningDone = 0;
                ret = 0;
            }
            else
            {
                ufs.AbortCapturing();
                // AbortCapturing is issued twice, and only the second call's status decides
                // whether the stop counts as done.
                if (ufs.AbortCapturing() == UFS_STATUS.OK)
                {
                    stopScanningDone = 0;
                    ret = 0;
                }
            }
            return ret;
        }
    }
}
