/*
 * Turns JSON text into the data-contract objects used with the remote API, one static method per
 * target type. Each method returns null for null input. Otherwise it wraps the UTF-8 bytes of the
 * text in a MemoryStream, builds a DataContractJsonSerializer for the target type, reads one
 * object and closes the stream. A SerializationException from parsing is rethrown as a new
 * SerializationException with the same message, and other exceptions pass through unchanged. Calls
 * share no state, and only responseObject also writes its raw input to the console.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;

namespace BioScan.Spire
{
    class SpireObjectifier
    {
        /// <summary>
        /// Reads an API response body into a ResponseObject. Null input gives null, and the JSON
        /// literal null also gives null because the serializer then returns no object.
        /// </summary>
        public static ResponseObject responseObject(string input) {
            // Runs before the null check, so a null body prints an empty line, and a body of any
            // size goes whole to standard output.
            Console.WriteLine(input);
            if (input != null) {
                try {
                    // This instance only supplies GetType() for the serializer and is then
                    // replaced by the value ReadObject returns.
                    ResponseObject result = new ResponseObject();
                    // The serializer reads bytes, not a string, so the text is encoded as UTF-8
                    // first.
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    // A new serializer is built on every call, and nothing is cached between
                    // calls.
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    // ReadObject yields an object of the serializer's type, so the as-cast keeps
                    // it. Keys missing from the JSON leave default values, and unknown keys are
                    // ignored.
                    result = ser.ReadObject(msin) as ResponseObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            // Only null input reaches here, and it never touches the serializer.
            return null;
        }

        /// <summary>
        /// Same steps as responseObject without the console write: one FingerprintObject is read
        /// from the UTF-8 bytes of the JSON.
        /// </summary>
        public static FingerprintObject fingerprintObject(string input) {
             if (input != null) {
                try {
                    FingerprintObject result = new FingerprintObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as FingerprintObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a FingersObject. A syntax error in the JSON surfaces to the caller as
        /// SerializationException through the catch below.
        /// </summary>
        public static FingersObject fingersObject(string input) {
             if (input != null) {
                try {
                    FingersObject result = new FingersObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as FingersObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    // The new exception keeps only the message text of the one caught.
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a CloseConnectionObject. Unlike responseObject it does not print its input, so
        /// nothing of the body is logged here.
        /// </summary>
        public static CloseConnectionObject closeConnectionObject(string input) {
            if (input != null) {
                try {
                    CloseConnectionObject result = new CloseConnectionObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as CloseConnectionObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a ConnectionObject with the same null-in, null-out rule and the same exception
        /// handling as the other methods.
        /// </summary>
        public static ConnectionObject connectionObject(string input) {
            if (input != null) {
                try {
                    ConnectionObject result = new ConnectionObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as ConnectionObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

         /// <summary>
         /// Reads an OpenConnectionObject. Each call builds its own serializer, so calls from
         /// several threads do not share one.
         /// </summary>
         public static OpenConnectionObject openConnectionObject(string input) {
            if (input != null) {
                try {
                    OpenConnectionObject result = new OpenConnectionObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as OpenConnectionObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a VerifyBodyObject in a single ReadObject pass, so any nested contracts it
        /// declares are filled in the same call.
        /// </summary>
        public static VerifyBodyObject verifyBodyObject(string input) {
            if (input != null) {
                try {
                    VerifyBodyObject result = new VerifyBodyObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as VerifyBodyObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }
   

         /// <summary>
         /// Reads a VerifyObject. The result is null only for null input or JSON null, never
         /// because keys are missing.
         /// </summary>
         public static VerifyObject verifyObject(string input) {
            if (input != null) {
                try {
                    VerifyObject result = new VerifyObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as VerifyObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a standalone PolicyObject. Its nested preferredFacility is filled in the same
        /// pass, and absent keys leave the matching string properties null.
        /// </summary>
        public static PolicyObject policyObject(string input) {
            if (input != null) {
                try {
                    PolicyObject result = new PolicyObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as PolicyObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a MemberPartialObject. Keys such as registration_date must match exactly, or those
        /// properties stay null, and the nested biographics object is read in the same pass.
        /// </summary>
        public static MemberPartialObject memberPartialObject(string input) {
            if (input != null) {
                try {
                    MemberPartialObject result = new MemberPartialObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as MemberPartialObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a BiographicsObject on its own, the same type that sits nested in both member
        /// records.
        /// </summary>
        public static BiographicsObject biographicsObject(string input) {
            if (input != null) {
                try {
                    BiographicsObject result = new BiographicsObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as BiographicsObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a facility object. Input of {} gives an object with code, name and other all null,
        /// not a null result.
        /// </summary>
        public static PreferredFacilityObject preferredFacilityObject(string input) {
            if (input != null) {
                try {
                    PreferredFacilityObject result = new PreferredFacilityObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as PreferredFacilityObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads an ExplicitFingersObject, the type that MemberFullObject.fingerprints holds when
        /// it is read as part of a member.
        /// </summary>
        public static ExplicitFingersObject explicitFingersObject(string input) {
            if (input != null) {
                try {
                    ExplicitFingersObject result = new ExplicitFingersObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as ExplicitFingersObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads one fingerprint entry. For example, {"format":"WSQ"} gives nistindex 0 and
        /// imagedata null, and the image data stays a string with no decoding done here.
        /// </summary>
        public static FingerprintsEnrollObject fingerprintsEnrollObject(string input) {
            if (input != null) {
                try {
                    FingerprintsEnrollObject result = new FingerprintsEnrollObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as FingerprintsEnrollObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a FacialObject. Its keys are capitalised, so input of {"width":640} is ignored and
        /// Width reads as 0.
        /// </summary>
        public static FacialObject facialObject(string input) {
            if (input != null) {
                try {
                    FacialObject result = new FacialObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as FacialObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads a full member record in one pass, including the nested biographics, facial and
        /// fingerprints objects. Any nested key missing from the JSON leaves that property null.
        /// </summary>
        public static MemberFullObject memberFullObject(string input) {
            if (input != null) {
                try {
                    MemberFullObject result = new MemberFullObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as MemberFullObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads an EnrollPrincipalFullObject using the same null check, serializer and rethrow
        /// steps as every other method here.
        /// </summary>
        public static EnrollPrincipalFullObject enrollPrincipalFullObject(string input) {
            if (input != null) {
                try {
                    EnrollPrincipalFullObject result = new EnrollPrincipalFullObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as EnrollPrincipalFullObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads partial principal content together with its policy and memberData. complete,
        /// includefp and forupdate read as false when their keys are absent.
        /// </summary>
        public static EnrollPrincipalPartialContentObject enrollPrincipalPartialContentObject(string input) {
            if (input != null) {
                try {
                    EnrollPrincipalPartialContentObject result = new EnrollPrincipalPartialContentObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as EnrollPrincipalPartialContentObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads an EnrollDependantContentObject on its own, the type that also sits nested under
        /// the content key of EnrollDependantObject.
        /// </summary>
        public static EnrollDependantContentObject enrollDependantContentObject(string input) {
            if (input != null) {
                try {
                    EnrollDependantContentObject result = new EnrollDependantContentObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as EnrollDependantContentObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads an EnrollPrincipalPartialObject. A stream left unread past the first JSON value is
        /// not checked, because only one object is read.
        /// </summary>
        public static EnrollPrincipalPartialObject enrollPrincipalPartialObject(string input) {
            if (input != null) {
                try {
                    EnrollPrincipalPartialObject result = new EnrollPrincipalPartialObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as EnrollPrincipalPartialObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads the dependant envelope. sequence is 0 when absent, and content is parsed as an
        /// EnrollDependantContentObject within the same call.
        /// </summary>
        public static EnrollDependantObject enrollDependantObject(string input) {
            if (input != null) {
                try {
                    EnrollDependantObject result = new EnrollDependantObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as EnrollDependantObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads full principal content, the deepest graph here. The policy with its facility and
        /// the memberData with biographics, facial and fingerprints all come from one ReadObject
        /// call.
        /// </summary>
        public static EnrollPrincipalFullContentObject enrollPrincipalFullContentObject(string input) {
            if (input != null) {
                try {
                    EnrollPrincipalFullContentObject result = new EnrollPrincipalFullContentObject();
                    MemoryStream msin = new MemoryStream(Encoding.UTF8.GetBytes(input));
                    DataContractJsonSerializer ser = new DataContractJsonSerializer(result.GetType());
                    result = ser.ReadObject(msin) as EnrollPrincipalFullContentObject;
                    msin.Close();
                    return result;
                }
                catch (SerializationException e) {
                    throw new SerializationException(e.Message);
                }
            }
            return null;
        }

    }
}
