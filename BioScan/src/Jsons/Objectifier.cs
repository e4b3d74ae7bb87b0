/*
 * Turns JSON text into instances of the request, response, session, enrollment and person types,
 * with one public method per target type. Every method follows the same path: reject missing
 * input, encode the string as UTF-8 bytes in a MemoryStream, build a DataContractJsonSerializer
 * for the target type, read one object and return it cast to that type. The class has no fields,
 * so calls share no state and need no particular order, and each call creates its own stream and
 * serializer. Methods from enrollResponseObject onward also return null for whitespace-only text,
 * while the earlier ones pass such text on to the serializer.
 */
using System;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using BioScan.Spire;

namespace BioScan.Jsons
{
    /// <summary>
    /// The class has no access modifier, so it is internal to the assembly. Callers create an
    /// instance and call whichever method matches the JSON they hold.
    /// </summary>
    class Objectifier
    {
        // LogRequest object
        public LogRequest logRequestObject(string input)

        {
            // Only null short-circuits here. An empty or whitespace string still reaches the
            // serializer, which decides whether it is valid JSON.
            if (input != null)

            {
                // Only SerializationException is caught. Any other exception thrown while encoding
                // or reading passes to the caller unchanged.
                try

                {
                    // This instance only supplies its runtime type to the serializer below.
                    // ReadObject builds its own object, and the assignment replaces this one.
                    LogRequest logrequest = new LogRequest();

                    // The string is encoded as UTF-8, the encoding the JSON reader reads, so
                    // characters outside ASCII survive the round trip.
                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    // The runtime type tells the serializer which DataContract members to map. A
                    // serializer built for one type cannot read another, which is why each method
                    // creates its own.
                    var ser = new DataContractJsonSerializer(logrequest.GetType());

                    // If ReadObject returns null or an object of another type, the as cast yields
                    // null instead of throwing. A null result can therefore come from non-null
                    // input too.
                    logrequest = ser.ReadObject(ms) as LogRequest;

                    // The object is fully read before the stream is closed, so closing it does not
                    // affect the returned instance.
                    ms.Close();


                    return logrequest;
                }

                catch (SerializationException s)

                {
                    // The new exception keeps the original message but not its stack trace or
                    // inner exception, so callers see the failure as raised here.
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;
        }

        // LogInfo Object

        public LogInfo logInfoObject(string input)

        {

            // This is the same null-only guard as logRequestObject. LogInfo text is read with no
            // further checks on its contents.
            if (input != null)

            {
                try

                {
                    LogInfo loginfo = new LogInfo();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(loginfo.GetType());

                    loginfo = ser.ReadObject(ms) as LogInfo;

                    ms.Close();

                    return loginfo;

                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }

            }

            else

                return null;

        }

        //OpenSessionResponse class

        public OpenSessionResponse openSessionResponseObject(string input)

        {

            // Null input returns null without touching the serializer. Any other string, including
            // an empty one, is parsed as an OpenSessionResponse.
            if (input != null)

            {

                try

                {

                    OpenSessionResponse opensessionresponse = new OpenSessionResponse();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(opensessionresponse.GetType());

                    opensessionresponse = ser.ReadObject(ms) as OpenSessionResponse;

                    ms.Close();

                    return opensessionresponse;
                }

                catch (SerializationException s)

                {
                    // Malformed OpenSessionResponse JSON reaches the caller as a new
                    // SerializationException that carries only the original message.
                    throw new SerializationException(s.Message);
                }

            }

            else

                return null;

        }

        //SpireResponseObject
        public ResponseObject spireResponseObject(string input)

        {

            // This is the same null-only guard, so a whitespace-only string is not treated as
            // missing and goes to ReadObject.
            if (input != null)

            {

                try

                {

                    ResponseObject responseobject = new ResponseObject();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(responseobject.GetType());

                    // JSON keys that match no data member of ResponseObject are skipped. Members
                    // with no matching key keep their default values.
                    responseobject = ser.ReadObject(ms) as ResponseObject;

                    ms.Close();

                    return responseobject;
                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }

            }

            else

                return null;

        }

        //CloseSessionBody
        public CloseSessionBody closeSessionBodyObject(string input)

        {

            // Null yields null. CloseSessionBody is one of three close-session types, and each is
            // parsed by its own method with the same pipeline.
            if (input != null)

            {

                try

                {

                    CloseSessionBody closesessionbody = new CloseSessionBody();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(closesessionbody.GetType());

                    closesessionbody = ser.ReadObject(ms) as CloseSessionBody;

                    ms.Close();

                    return closesessionbody;
                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }

            }

            else

                return null;
        }
        //CloseSessionResponseBody
        
        public CloseSessionResponseBody closeSessionResponseBodyObject(string input)

        {

            // The caller must already know which close-session shape the text holds, because
            // nothing here inspects the payload before choosing the type.
            if (input != null)

            {

                try

                {

                    CloseSessionResponseBody closesessionresponsebody = new CloseSessionResponseBody();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(closesessionresponsebody.GetType());

                    closesessionresponsebody = ser.ReadObject(ms) as CloseSessionResponseBody;

                    ms.Close();

                    return closesessionresponsebody;
                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }

            }

            else

                return null;
        }

        //CloseSessionResponse

        public CloseSessionResponse closeSessionResponseObject(string input)

        {

            // Passing another close-session payload to this method can give an object with default
            // members rather than an error, because unmatched keys are skipped.
            if (input != null)

            {

                try

                {

                    CloseSessionResponse closesessionresponse = new CloseSessionResponse();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(closesessionresponse.GetType());

                    closesessionresponse = ser.ReadObject(ms) as CloseSessionResponse;

                    ms.Close();

                    return closesessionresponse;
                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }

            }

            else

                return null;
        }

        // ChannelComms

        public ChannelComms channelCommsObject(string input)

        {

            // Null in gives null out. Otherwise the whole text is read as ChannelComms.
            if (input != null)

            {

                try

                {

                    ChannelComms channelcomms = new ChannelComms();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(channelcomms.GetType());

                    channelcomms = ser.ReadObject(ms) as ChannelComms;

                    ms.Close();

                    return channelcomms;
                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }

            }

            else

                return null;
        }

        // FingerTypes

        public FingerTypes fingerTypesObject(string input)

        {

            // FingerTypes text follows the null-only rule: an empty string is handed to the
            // serializer instead of returning null.
            if (input != null)

            {

                try

                {

                    FingerTypes fingertypes = new FingerTypes();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(fingertypes.GetType());

                    fingertypes = ser.ReadObject(ms) as FingerTypes;

                    ms.Close();

                    return fingertypes;


                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }

        // TemplateTypes

        public TemplateTypes templateTypesObject(string input)

        {

            // TemplateTypes is parsed exactly like FingerTypes. Only the type given to the
            // serializer differs.
            if (input != null)

            {

                try

                {

                    TemplateTypes templatetypes = new TemplateTypes();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(templatetypes.GetType());

                    templatetypes = ser.ReadObject(ms) as TemplateTypes;

                    ms.Close();

                    return templatetypes;


                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }

        /// <summary>
        /// EnrollPayload text is parsed with the null-only guard, so blank input reaches
        /// ReadObject.
        /// </summary>
        public EnrollPayload enrollPayloadObject(string input)

        {

            if (input != null)

            {

                try

                {

                    EnrollPayload enrollpayload = new EnrollPayload();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(enrollpayload.GetType());

                    enrollpayload = ser.ReadObject(ms) as EnrollPayload;

                    ms.Close();

                    return enrollpayload;


                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }

        /// <summary>
        /// EnrollHand follows the same pipeline. Its result is whatever ReadObject built, cast with
        /// as.
        /// </summary>
        public EnrollHand enrollHandObject(string input)

        {

            if (input != null)

            {

                try

                {

                    EnrollHand enrollhand = new EnrollHand();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(enrollhand.GetType());

                    enrollhand = ser.ReadObject(ms) as EnrollHand;

                    ms.Close();

                    return enrollhand;


                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }

        //EnrollFinger

        public EnrollFinger enrollFingerObject(string input)

        {

            // EnrollFinger is read the same way. A serialization failure is rethrown with the
            // message alone.
            if (input != null)

            {

                try

                {

                    EnrollFinger enrollfinger = new EnrollFinger();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(enrollfinger.GetType());

                    enrollfinger = ser.ReadObject(ms) as EnrollFinger;

                    ms.Close();

                    return enrollfinger;


                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }

        //VerifyFinger

        public VerifyFinger verifyFingerObject(string input)

        {

            // VerifyFinger uses the null-only guard, like the other request-side methods above.
            if (input != null)

            {

                try

                {

                    VerifyFinger verifyfinger = new VerifyFinger();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(verifyfinger.GetType());

                    verifyfinger = ser.ReadObject(ms) as VerifyFinger;

                    ms.Close();

                    return verifyfinger;


                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }

        //EnrollResponse

        public EnrollResponse enrollResponseObject(string input)

        {

            // From here on the guard is stricter: null, empty and whitespace-only text all return
            // null before any parsing. For example, "  \r\n" trims to "", so the method returns
            // null, while " {} " trims to "{}" and is parsed into an EnrollResponse with every
            // member at its default.
            if ((input != null) && (!"".Equals(input.Trim())))

            {

                try

                {

                    EnrollResponse enrollresponse = new EnrollResponse();

                    // The untrimmed input is encoded. The trim above only decides whether to
                    // parse, and JSON allows whitespace around the value.
                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(enrollresponse.GetType());

                    enrollresponse = ser.ReadObject(ms) as EnrollResponse;

                    ms.Close();

                    return enrollresponse;


                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }

        //IdentifyResponse

        public IdentifyResponse identifyResponseObject(string input)

        {

            // Blank IdentifyResponse text returns null, while malformed non-blank text throws a
            // SerializationException.
            if ((input != null) && (!"".Equals(input.Trim())))

            {

                try

                {

                    IdentifyResponse identifyresponse = new IdentifyResponse();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(identifyresponse.GetType());

                    identifyresponse = ser.ReadObject(ms) as IdentifyResponse;

                    ms.Close();

                    return identifyresponse;


                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }

        //VerifyResponse

        public VerifyResponse verifyResponseObject(string input)

        {

            // VerifyResponse uses the same blank-as-null rule as EnrollResponse and
            // IdentifyResponse.
            if ((input != null) && (!"".Equals(input.Trim())))

            {

                try

                {

                    VerifyResponse verifyresponse = new VerifyResponse();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(verifyresponse.GetType());

                    verifyresponse = ser.ReadObject(ms) as VerifyResponse;

                    ms.Close();

                    return verifyresponse;


                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }
        //ErrorResponse

        public ErrorResponse errorResponseObject(string input)

        {

            // Because blank text returns null, a caller cannot tell an empty error body from a
            // missing one by the return value alone.
            if ((input != null) && (!"".Equals(input.Trim())))

            {

                try

                {

                    ErrorResponse errorresponse = new ErrorResponse();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(errorresponse.GetType());

                    errorresponse = ser.ReadObject(ms) as ErrorResponse;

                    ms.Close();

                    return errorresponse;


                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }
        //MainResponse

        public MainResponse mainResponseObject(string input)

        {

            // MainResponse follows the blank-as-null guard. Non-blank text is parsed in full.
            if ((input != null) && (!"".Equals(input.Trim())))

            {

                try

                {

                    MainResponse mainresponse = new MainResponse();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(mainresponse.GetType());

                    mainresponse = ser.ReadObject(ms) as MainResponse;

                    ms.Close();

                    return mainresponse;


                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }

        //Person

        public Person personObject(string input)

        {

            // Reads the Person contract from Person.cs. Keys such as bionumber and principal map
            // to its properties, and absent keys leave strings null and flags false.
            if ((input != null) && (!"".Equals(input.Trim())))

            {

                try

                {

                    Person person = new Person();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(person.GetType());

                    person = ser.ReadObject(ms) as Person;

                    ms.Close();

                    return person;


                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }
        //PersonFingers

        public PersonFingers personFingersObject(string input)

        {

            // Blank text returns null.
            if ((input != null) && (!"".Equals(input.Trim())))

            {

                // Only text that is not blank reaches this block. Parsing failures are rethrown
                // with the message alone.
                try

                {

                    PersonFingers personfingers = new PersonFingers();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(personfingers.GetType());

                    personfingers = ser.ReadObject(ms) as PersonFingers;

                    ms.Close();

                    return personfingers;


                }

                catch (SerializationException s)

                {
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }

        //Finger

        public Fingerprint fingerObject(string input)

        {

            // The method is named fingerObject but builds its serializer for Fingerprint, so the
            // JSON must follow the Fingerprint contract.
            if ((input != null) && (!"".Equals(input.Trim())))

            {

                try

                {

                    Fingerprint finger = new Fingerprint();

                    var ms = new MemoryStream(Encoding.UTF8.GetBytes(input));

                    var ser = new DataContractJsonSerializer(finger.GetType());

                    finger = ser.ReadObject(ms) as Fingerprint;

                    ms.Close();

                    return finger;


                }

                catch (SerializationException s)

                {
                    // This is the last of the identical rethrow blocks, and it drops the original
                    // stack trace just as the others do.
                    throw new SerializationException(s.Message);
                }
            }

            else

                return null;

        }



    }
}
