/*
 * Drives the game through Host commands as a player would, moves the car along the road with
 * Place, and reads labels and positions to check the distance counter, the road tiles, the
 * traffic, the sky dome and the wheels.
 */
using System;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class DrivingTests : Play
{
    [Fact]
    public void Distance_counts_a_kilometre_past_z_475_and_one_more_each_1000()
    {
        Run("click btnPlay", "steer 6.25");
        // Each "wait 0" is one frame that moves the car about 1.33 units, so 473 becomes about
        // 474.3 and then 475.7, either side of 475; 1473 does the same around 1475.
        Place(473);
        Run("wait 0");
        Assert.Equal("0 KM", Label("txtScore"));
        Run("wait 0");
        Assert.Equal("1 KM", Label("txtScore"));
        Place(1473);
        Run("wait 0");
        Assert.Equal("1 KM", Label("txtScore"));
        Run("wait 0");
        Assert.Equal("2 KM", Label("txtScore"));
    }

    [Fact]
    public void Road_tiles_appear_700_ahead_and_the_tile_three_back_goes()
    {
        Run("click btnPlay", "steer 6.25");
        Place(3290);
        // After this the car is still just short of 3300, which is 700 before the tile at 4000,
        // and the next frame takes it to about 3300.7.
        Run("wait 0.1");
        Assert.Equal(1000, GameObject.Find("ground1").transform.position.z);
        Assert.Equal(3000, GameObject.Find("ground3").transform.position.z);
        Assert.NotNull(GameObject.Find("ground2"));
        Assert.Null(GameObject.Find("ground4"));

        Run("wait 0");
        Assert.Equal(4000, GameObject.Find("ground4").transform.position.z);
        Assert.Null(GameObject.Find("ground2"));
        Assert.NotNull(GameObject.Find("ground0"));
    }

    [Fact]
    public void Traffic_keeps_its_lanes_and_moves_until_game_over()
    {
        Run("click btnPlay", "steer 6.25", "wait 3");
        TrafficCar[] cars = Object.FindObjectsOfType<TrafficCar>();
        Assert.Equal(3, cars.Length);
        // One frame moves each car 0.125 units, 7.5 a second: forward cars towards higher z in
        // lanes 3 and 9.5, back cars towards lower z in lanes -3 and -9.5.
        float[] before = Array.ConvertAll(cars, car => car.transform.position.z);
        Run("wait 0");
        for (int i = 0; i < cars.Length; i++)
        {
            float x = cars[i].transform.position.x;
            if (cars[i].gameObject.tag == "forward")
            {
                Assert.True(x == 3 || x == 9.5f);
                Assert.Equal(before[i] + 0.125f, cars[i].transform.position.z, 3);
            }
            else
            {
                Assert.Equal("back", cars[i].gameObject.tag);
                Assert.True(x == -3 || x == -9.5f);
                Assert.Equal(before[i] - 0.125f, cars[i].transform.position.z, 3);
            }
        }

        // The frame also moves both cars, so removal sets in at a gap somewhere between about 46
        // and 57 units.
        Place(cars[0].transform.position.z + 45);
        Run("wait 0");
        Assert.Contains(cars[0], Object.FindObjectsOfType<TrafficCar>());
        Place(cars[0].transform.position.z + 55);
        Run("wait 0");
        Assert.DoesNotContain(cars[0], Object.FindObjectsOfType<TrafficCar>());

        // An x of 13 puts the car's box on the right barrier's box.
        Run("steer 13");
        cars = Object.FindObjectsOfType<TrafficCar>();
        before = Array.ConvertAll(cars, car => car.transform.position.z);
        for (int frame = 0; frame < 3 * EngineLoop.framesPerSecond; frame++)
        {
            EngineLoop.Frame();
        }
        Assert.Equal(cars, Object.FindObjectsOfType<TrafficCar>());
        Assert.Equal(before, Array.ConvertAll(cars, car => car.transform.position.z));
    }

    [Fact]
    public void Sky_dome_keeps_ahead_and_wheels_turn_about_their_own_x_axis()
    {
        Run("click btnPlay", "steer 6.25", "wait 1");
        Assert.Equal(Car.position.z + 10, GameObject.Find("skyDome").transform.position.z, 3);

        // Turned a quarter about y, the wheel's own x axis is no longer the world's.
        Transform wheel = GameObject.Find("wheel0").transform;
        wheel.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
        for (int frame = 0; frame < 18; frame++)
        {
            EngineLoop.Frame();
        }
        Vector3 front = wheel.rotation * Vector3.forward;
        Assert.Equal(0, front.x, 3);
        Assert.Equal(1, front.y, 3);
        Assert.Equal(0, front.z, 3);
    }
}
