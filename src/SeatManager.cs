/*
 * Singleton registry of seats kept in two maps: an id list per scene and a (scene, id) to Seat
 * lookup. Seats add themselves on Start and remove themselves on destroy. RemoveSeat acts only for
 * the instance actually stored, so a seat with a duplicate id cannot evict the registered one.
 */
using System;
using System.Collections.Generic;
using QFramework;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CR
{
    [AddComponentMenu("")]
    public class SeatManager : MonoSingleton<SeatManager>
    {
        /// <summary>
        /// The id list per scene. RemoveSeat drops a removed seat's id, so it lists only ids whose
        /// Seat is registered.
        /// </summary>
        private Dictionary<Scene, List<long>> sceneSeats = new Dictionary<Scene, List<long>>();

        /// <summary>
        /// Tuple compares its items by value, so a freshly built key finds an existing entry.
        /// </summary>
        private Dictionary<Tuple<Scene, long>, Seat> seats = new Dictionary<Tuple<Scene, long>, Seat>();

        public Dictionary<Tuple<Scene, long>, Seat> Seats => seats;

        public void AddSeat(Scene scene, long id, Seat seat)
        {
            if (!sceneSeats.ContainsKey(scene))
            {
                sceneSeats.Add(scene, new List<long>());
            }

            if (!sceneSeats[scene].Contains(id))
            {
                sceneSeats[scene].Add(id);
            }
            else
            {
                // A duplicate id is logged and not listed again; the seat stored first stays in
                // seats.
                LogKit.E("重复的座位ID:" + id);
            }

            var tuple = new Tuple<Scene, long>(scene, id);
            if (!seats.ContainsKey(tuple))
            {
                seats.Add(tuple, seat);
            }
        }

        public void RemoveSeat(Scene scene, Seat seat)
        {
            var tuple = new Tuple<Scene, long>(scene, seat.id);
            // A seat that was never stored under this id, such as a duplicate, leaves the entry alone.
            if (GetSeat(scene, seat.id) != seat) return;

            if (seats.ContainsKey(tuple)) seats.Remove(tuple);
            if (sceneSeats.ContainsKey(scene)) sceneSeats[scene].Remove(seat.id);
        }

        public Seat GetSeat(Scene scene, long id)
        {
            var tuple = new Tuple<Scene, long>(scene, id);
            if (seats.ContainsKey(tuple)) return seats[tuple];
            return null;
        }

        public List<long> GetSceneSeat(Scene scene)
        {
            if (sceneSeats.ContainsKey(scene))
            {
                // Returns the live list, so a caller's changes alter the registry; an unknown
                // scene gets a new empty list that is not stored.
                return sceneSeats[scene];
            }

            return new List<long>();
        }
    }
}
