// Stand-in for Java.Interop.JniPeerMembers: the members of one Java class, called through the Java VM stand-in.
using System;
using Android.Stubs;

namespace Java.Interop
{
    public unsafe class JniPeerMembers
    {
        JniType type;

        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerTypeName = jniPeerTypeName;
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
            StaticMethods = new JniStaticMethods(this);
            InstanceFields = new JniInstanceFields();
            StaticFields = new JniStaticFields(this);
        }

        public string JniPeerTypeName { get; }
        public Type ManagedPeerType { get; }
        public JniType JniPeerType => type ??= new JniType(new JniObjectReference(Jni.FindClass(JniPeerTypeName)));
        public JniInstanceMethods InstanceMethods { get; }
        public JniStaticMethods StaticMethods { get; }
        public JniInstanceFields InstanceFields { get; }
        public JniStaticFields StaticFields { get; }

        // "name.(signature)" as the generated bindings encode a member.
        static long Call(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters)
        {
            int dot = encodedMember.IndexOf(".(");
            return Jni.Invoke(self.PeerReference.Handle, encodedMember.Substring(0, dot), encodedMember.Substring(dot + 1), (long*)parameters);
        }

        public sealed class JniInstanceMethods
        {
            readonly JniPeerMembers members;

            internal JniInstanceMethods(JniPeerMembers members)
            {
                this.members = members;
            }

            public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters) =>
                new JniObjectReference(Jni.NewObject(members.JniPeerTypeName, declaringType, constructorSignature, (long*)parameters));

            public void FinishCreateInstance(string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
            {
            }

            /// <summary>
            /// Virtual, nonvirtual and abstract calls all take the same Jni.Invoke path here;
            /// Java.Interop resolves a nonvirtual call against this class, skipping overrides.
            /// </summary>
            public void InvokeVirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call(encodedMember, self, parameters);
            public void InvokeNonvirtualVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call(encodedMember, self, parameters);
            public void InvokeAbstractVoidMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call(encodedMember, self, parameters);
            public bool InvokeVirtualBooleanMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call(encodedMember, self, parameters) != 0;
            public long InvokeVirtualInt64Method(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) => Call(encodedMember, self, parameters);
            public float InvokeVirtualSingleMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
                BitConverter.Int32BitsToSingle((int)Call(encodedMember, self, parameters));
            public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
                new JniObjectReference((IntPtr)Call(encodedMember, self, parameters));
        }

        public sealed class JniStaticMethods
        {
            readonly JniPeerMembers members;

            internal JniStaticMethods(JniPeerMembers members)
            {
                this.members = members;
            }

            long Call(string encodedMember, JniArgumentValue* parameters)
            {
                int dot = encodedMember.IndexOf(".(");
                return Jni.InvokeStatic(members.JniPeerTypeName, encodedMember.Substring(0, dot), encodedMember.Substring(dot + 1), (long*)parameters);
            }

            public JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters) => new JniObjectReference((IntPtr)Call(encodedMember, parameters));
            public float InvokeSingleMethod(string encodedMember, JniArgumentValue* parameters) => BitConverter.Int32BitsToSingle((int)Call(encodedMember, parameters));
        }

        public sealed class JniInstanceFields
        {
            static object Target(IJavaPeerable self) => Jni.Target(self.PeerReference.Handle);

            public bool GetBooleanValue(string encodedMember, IJavaPeerable self) => (bool)Jni.GetField(Target(self).GetType(), Target(self), encodedMember);
            public JniObjectReference GetObjectValue(string encodedMember, IJavaPeerable self) =>
                new JniObjectReference(Jni.HandleOf(Jni.GetField(Target(self).GetType(), Target(self), encodedMember)));
            public void SetValue(string encodedMember, IJavaPeerable self, bool value) => Jni.SetField(Target(self), encodedMember, value);
            public void SetValue(string encodedMember, IJavaPeerable self, JniObjectReference value) => Jni.SetField(Target(self), encodedMember, Jni.Target(value.Handle));
        }

        public sealed class JniStaticFields
        {
            readonly JniPeerMembers members;

            internal JniStaticFields(JniPeerMembers members)
            {
                this.members = members;
            }

            public JniObjectReference GetObjectValue(string encodedMember) =>
                new JniObjectReference(Jni.HandleOf(Jni.GetField(Jni.JavaType(members.JniPeerTypeName), null, encodedMember)));
        }
    }
}
