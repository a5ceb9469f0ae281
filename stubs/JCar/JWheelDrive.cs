// Stand-in for JWheelDrive, the drive setting of the JCar wheel script: which wheels take torque.
public enum JWheelDrive { Front, Back, All }
