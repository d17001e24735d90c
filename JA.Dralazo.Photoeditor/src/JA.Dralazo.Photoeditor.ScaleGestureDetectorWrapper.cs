using Android.Runtime;
using Java.Interop;

namespace JA.Dralazo.Photoeditor;

// Metadata.xml XPath class reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector']"
public partial class ScaleGestureDetector {
	/// <summary>
	/// XAPeerMembers is keyed by the Java class name. Every getter below finds its Java method
	/// through it.
	/// </summary>
	internal static readonly JniPeerMembers _members = new XAPeerMembers ("ja/dralazo/photoeditor/ScaleGestureDetector", typeof (ScaleGestureDetector));

	/// <summary>
	/// <para>Return the average distance between each of the pointers forming the gesture in the X axis. </para>
	/// </summary>
	/// <returns>
	/// <para>Distance between pointers in the X axis </para>
	/// </returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector']/method[@name='getCurrentSpanX' and count(parameter)=0]"
	public virtual unsafe float CurrentSpanX {
		[Register ("getCurrentSpanX", "()F", "GetGetCurrentSpanXHandler")]
		get {
			// The id is the Java method name plus its JNI descriptor. ()F means no arguments and a
			// float result, read by InvokeVirtualSingleMethod.
			const string __id = "getCurrentSpanX.()F";
			try {
				// The argument pointer is null because the Java method takes no parameters.
				float __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}

	/// <summary>
	/// <para>Return the average distance between each of the pointers forming the gesture in the Y axis. </para>
	/// </summary>
	/// <returns>
	/// <para>Distance between pointers in the Y axis </para>
	/// </returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector']/method[@name='getCurrentSpanY' and count(parameter)=0]"
	public virtual unsafe float CurrentSpanY {
		[Register ("getCurrentSpanY", "()F", "GetGetCurrentSpanYHandler")]
		get {
			const string __id = "getCurrentSpanY.()F";
			try {
				float __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}

	/// <summary>
	/// <para>Return the event time of the current event being processed. </para>
	/// </summary>
	/// <returns>
	/// <para>Current event time in milliseconds. </para>
	/// </returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector']/method[@name='getEventTime' and count(parameter)=0]"
	public virtual unsafe long EventTime {
		[Register ("getEventTime", "()J", "GetGetEventTimeHandler")]
		get {
			// ()J is a Java long, read with InvokeVirtualInt64Method, in milliseconds.
			const string __id = "getEventTime.()J";
			try {
				long __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}

	/// <summary>
	/// <para>Return the previous average distance between each of the pointers forming the gesture in the X axis. </para>
	/// </summary>
	/// <returns>
	/// <para>Previous distance between pointers in the X axis </para>
	/// </returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector']/method[@name='getPreviousSpanX' and count(parameter)=0]"
	public virtual unsafe float PreviousSpanX {
		[Register ("getPreviousSpanX", "()F", "GetGetPreviousSpanXHandler")]
		get {
			// Previous span, paired with CurrentSpanX to compare two successive events.
			const string __id = "getPreviousSpanX.()F";
			try {
				float __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}

	/// <summary>
	/// <para>Return the previous average distance between each of the pointers forming the gesture in the Y axis. </para>
	/// </summary>
	/// <returns>
	/// <para>Previous distance between pointers in the Y axis </para>
	/// </returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector']/method[@name='getPreviousSpanY' and count(parameter)=0]"
	public virtual unsafe float PreviousSpanY {
		[Register ("getPreviousSpanY", "()F", "GetGetPreviousSpanYHandler")]
		get {
			const string __id = "getPreviousSpanY.()F";
			try {
				float __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}

	/// <summary>
	/// <para>Return the scaling factor from the previous scale event to the current event. </para>
	/// </summary>
	/// <returns>
	/// <para>The current scaling factor. </para>
	/// </returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector']/method[@name='getScaleFactor' and count(parameter)=0]"
	public virtual unsafe float ScaleFactor {
		[Register ("getScaleFactor", "()F", "GetGetScaleFactorHandler")]
		get {
			// Covers only the step from the previous scale event to the current one, not the whole
			// gesture.
			const string __id = "getScaleFactor.()F";
			try {
				float __rm = _members.InstanceMethods.InvokeVirtualSingleMethod (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}

	/// <summary>
	/// <para>Return the time difference in milliseconds between the previous accepted scaling event and the current scaling event. </para>
	/// </summary>
	/// <returns>
	/// <para>Time difference since the last scaling event in milliseconds. </para>
	/// </returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='ja.dralazo.photoeditor']/class[@name='ScaleGestureDetector']/method[@name='getTimeDelta' and count(parameter)=0]"
	public virtual unsafe long TimeDelta {
		[Register ("getTimeDelta", "()J", "GetGetTimeDeltaHandler")]
		get {
			// Measured from the previous accepted scaling event, in milliseconds, as a Java long.
			const string __id = "getTimeDelta.()J";
			try {
				long __rm = _members.InstanceMethods.InvokeVirtualInt64Method (__id, this, null);
				return __rm;
			} finally {
			}
		}
	}
}
