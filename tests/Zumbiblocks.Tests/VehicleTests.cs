/*
 * Builds each vehicle by hand on a fresh game: Body lays a 200 by 200 floor whose top is at y 0
 * and a named rigid body half a unit above it, then each test adds the vehicle's script, its parts
 * as child objects and the colliders the script reads. Tests hold keys for fixed counts of 0.02
 * second frames and compare the resulting velocities, angles and engine state. Lifted raises a
 * body 3 units so nothing touches the floor and returns its velocity, letting a test check that
 * the drive pushes only through touching wheels.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Zumbiblocks.Tests
{
    // nothing in the game places the vehicles: each is built here on a body that stands on a floor, by its hull or its wheels
    public class VehicleTests
    {
        static Rigidbody Body(string name, float length)
        {
            Play.Start();
            // The box is 1 thick and centred at y -0.5, so its top is at y 0.
            Game.Box("chao", null, 0, -0.5f, 0, 200, 1, 200, 8);
            Rigidbody rb = Game.Obj(name, null, 0, 0.5f, 0).AddComponent<Rigidbody>();
            // A positive length gives a hull of width 2 and height 0.5 centred 0.25 below the
            // origin, so its bottom rests on the floor; 0 leaves the body to stand on its wheels.
            if (length > 0)
            {
                BoxCollider hull = rb.gameObject.AddComponent<BoxCollider>();
                hull.center = new Vector3(0, -0.25f, 0);
                hull.size = new Vector3(2, 0.5f, length);
            }
            return rb;
        }

        static Transform Obj(string name, Transform parent, float x, float y, float z)
        {
            return Game.Obj(name, parent, x, y, z).transform;
        }

        static Transform Yaw(Transform parent, float angle)
        {
            Transform t = Obj("direcao", parent, 0, 0, 0);
            t.localRotation = Quaternion.Euler(0, angle, 0);
            return t;
        }

        static Vector3 Lifted(Rigidbody rb)
        {
            // D is released so steering does not change the velocity read after the lift.
            Input.Release(KeyCode.D);
            rb.transform.position += Vector3.up * 3;
            Play.Frames(2);
            return rb.velocity;
        }

        [Fact]
        public void TheCarPushesAlongItsTouchingWheelsAndSteersItsSuspension()
        {
            Rigidbody rb = Body("carro", 3);
            rb.mass = 2;
            sc_carro car = rb.gameObject.AddComponent<sc_carro>();
            // Three steering directions: -30, 30 and 0 degrees.
            car.leftright = new[] { Yaw(rb.transform, -30), Yaw(rb.transform, 30), Yaw(rb.transform, 0) };
            car.suspension = new[] { Obj("suspensao_e", rb.transform, -1, 0, 1), Obj("suspensao_d", rb.transform, 1, 0, 1) };
            // The front wheels are the suspension objects themselves; each wheel gets a trigger
            // sphere and an sc_suspension, which reports whether it touches.
            car.wheel = new[] { car.suspension[0], car.suspension[1], Obj("roda_te", rb.transform, -1, 0, -1), Obj("roda_td", rb.transform, 1, 0, -1) };
            foreach (Transform w in car.wheel)
            {
                w.gameObject.AddComponent<SphereCollider>().isTrigger = true;
                w.gameObject.AddComponent<sc_suspension>();
            }
            Play.Frames(2);
            Input.Hold(KeyCode.D);
            Play.Frames(50);
            // Holding D for 50 frames turns the right front suspension close to the 30 degree
            // direction.
            Assert.InRange(car.suspension[1].localEulerAngles.y, 28, 30);
            // Steering alone, without W, gives no motion.
            Assert.Equal(Vector3.zero, rb.velocity);

            Input.Hold(KeyCode.W);
            Play.Frames(25);
            Assert.InRange(rb.velocity.x, 0.45f, 0.5f);
            // With the wheels steered right, W pushes mostly along z with a smaller x part.
            Assert.InRange(rb.velocity.z, 1.8f, 1.9f);
            Vector3 v = Lifted(rb);
            // After the lift the rear left wheel no longer touches, and 25 frames later x and z
            // velocity are unchanged to 5 places.
            Assert.False(car.wheel[2].GetComponent<sc_suspension>().touching);
            Play.Frames(25);
            Assert.Equal(v.x, rb.velocity.x, 5);
            Assert.Equal(v.z, rb.velocity.z, 5);
        }

        [Fact]
        public void TheWheeledVehiclePushesAtItsTouchingMotorWheelsAndTurnsThem()
        {
            Rigidbody rb = Body("veiculo", 0);
            sc_vehicle car = rb.gameObject.AddComponent<sc_vehicle>();
            car.wheels = new[] { Obj("eixo_f", rb.transform, 0, 0, 1), Obj("eixo_t", rb.transform, 0, 0, -1) };
            foreach (Transform w in car.wheels)
            {
                sc_wheel sw = w.gameObject.AddComponent<sc_wheel>();
                // Each axle has a drive force of 300 and a child wheel with a sphere collider and
                // an sc_roda.
                sw.motorforce = 300;
                sw.thewheel = Obj("roda", w, 0, 0, 0);
                sw.thewheel.gameObject.AddComponent<SphereCollider>();
                sw.thewheel.gameObject.AddComponent<sc_roda>();
            }
            Play.Frames(2);
            Input.Hold(KeyCode.W);
            Play.Frames(50);
            // Fifty frames, each gaining 0.24 and losing 0.6 * 9.81 * 0.02, about 0.1177, give
            // about 6.114.
            Assert.Equal(50 * (0.24 - 0.6 * 9.81 * 0.02), rb.velocity.x, 3);
            Assert.Equal(0, rb.velocity.z, 3);

            Input.Hold(KeyCode.D);
            Play.Frames(50);
            // D turns the rear axle to 45 degrees.
            Assert.Equal(45, car.wheels[1].localEulerAngles.y, 3);
            // The speed keeps growing, the path bends toward -z by less than the x speed, and the
            // body does not spin.
            Assert.InRange(rb.velocity.x, 6.2f, 20);
            Assert.InRange(-rb.velocity.z, 0.1f, rb.velocity.x);
            Assert.Equal(Vector3.zero, rb.angularVelocity);
            Vector3 v = Lifted(rb);
            Assert.False(car.wheels[0].GetComponent<sc_wheel>().thewheel.GetComponent<sc_roda>().touching);
            Play.Frames(25);
            Assert.Equal(v.x, rb.velocity.x, 5);
            Assert.Equal(v.z, rb.velocity.z, 5);
        }

        [Fact]
        public void TheHelicopterEngineLiftsAndTheSticksTurnIt()
        {
            Rigidbody rb = Body("helicoptero", 4);
            rb.gameObject.AddComponent<sc_veicle_control>();
            sc_helicopter heli = rb.gameObject.AddComponent<sc_helicopter>();
            heli.eng_force = 1000;
            Input.Hold(KeyCode.Space);
            // Twenty frames of Space still give no vertical speed; after forty more the engine is
            // at 1 and the body rises above 0.6.
            Play.Frames(20);
            Assert.Equal(0, rb.velocity.y);
            Play.Frames(40);
            Assert.Equal(1, heli.engine);
            Assert.True(rb.velocity.y > 1 && rb.transform.position.y > 0.6f);
            Input.Release(KeyCode.Space);

            Input.Hold(KeyCode.W);
            Input.Hold(KeyCode.D);
            Input.Hold(KeyCode.Q);
            Play.Frames(1);
            // One frame of W, D and Q gives exactly this angular velocity.
            Assert.Equal(new Vector3(-0.08f, 0.8f, -0.32f), rb.angularVelocity);
            Input.Hold(KeyCode.LeftControl);
            // LeftControl held for 60 frames brings the engine back to 0.
            Play.Frames(60);
            Assert.Equal(0, heli.engine);
        }

        [Fact]
        public void ThePlaneThrustsWithJumpLiftsAtSpeedAndMovesEachFlapByItsAxis()
        {
            Rigidbody rb = Body("aviao", 8);
            sc_plane plane = rb.gameObject.AddComponent<sc_plane>();
            plane.jetstr = 100;
            plane.startimpulse = new Vector3(0, 0, 50);
            plane.wingpos = Obj("asa", rb.transform, 0, 0, 0);
            plane.lemepos = Obj("leme", rb.transform, 0, 0.5f, -4);
            plane.flap = new[] { Obj("profundor", rb.transform, 0, 0, -4), Obj("aileron", rb.transform, -3, 0, 0) };
            plane.flapstr = new[] { 10f, 10f };
            plane.flapcontrol = new[] { "Vertical", "Horizontal" };
            Play.Frames(1);
            // One frame leaves the start impulse of 50 less 0.6 * 9.81 * 0.02, about 0.118, so
            // about 49.882.
            Assert.Equal(new Vector3(0, 0, 50 - 0.6f * 9.81f * 0.02f), rb.velocity);

            Input.Hold(KeyCode.Space);
            Play.Frames(10);
            // Ten frames of Space add 20 along z, giving about 69.882.
            Assert.Equal(70 - 0.6f * 9.81f * 0.02f, rb.velocity.z, 3);
            Assert.Equal(1, plane.needspeedcoef);
            // Lifted 3 units, the plane keeps zero vertical velocity over 10 frames at this speed.
            rb.transform.position += Vector3.up * 3;
            Play.Frames(10);
            Assert.Equal(0, rb.velocity.y, 3);

            Input.Hold(KeyCode.W);
            Play.Frames(1);
            // W drives the flap bound to "Vertical" and turns the body about x; the aileron bound
            // to "Horizontal" gets no input, so z stays 0.
            Assert.InRange(rb.angularVelocity.x, 0.79f, 0.8f);
            Assert.Equal(0, rb.angularVelocity.z);
            Assert.Equal(0, Engine.errors);
        }
    }
}
