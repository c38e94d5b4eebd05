/*
 * Moves along a QuadBez curve from start_pos to end_pos over duration seconds, measured with
 * Time.time from start_time. The third point is the horizontal midpoint between the ends, with its
 * height set to start_pos.y plus twice high_offset. Velocity returns the step since its previous
 * read and advances last_pos, so it should be read once per update. DesirePosition only samples
 * the curve.
 */
using UnityEngine;

namespace ComponentEngine
{
    public class CurveHelper  
    {  
        float start_time;  
        float duration;  
          
        QuadBez move_curve;
        Vector3 last_pos = Vector3.zero;  
        
        public CurveHelper(float start_time, float duration, Vector3 start_pos, Vector3 end_pos, float high_offset)  
        {  
            this.start_time = start_time;  
            this.duration = duration;  
    
            Vector3 mid = (end_pos - start_pos) * 0.5f;  
            mid.y = high_offset * 2;  
    
            move_curve = new QuadBez(start_pos, end_pos, mid + start_pos);
            last_pos = start_pos;
        }  
    
        public Vector3 Velocity  
        {  
            get  
            {  
                if (!IsDone)  
                {  
                    float t = Mathf.Clamp01((Time.time - start_time) / duration);  
                    Vector3 new_position = move_curve.Interp(t);  
                    // This is a displacement per read, not per second, so its size depends on how
                    // often it is read.
                    Vector3 new_velocity = new_position - last_pos;  
                    last_pos = new_position;  
                    return new_velocity;  
                }  
                // Once done, the first read returns the remaining gap to the curve's end. Later
                // reads return zero because last_pos already sits at the end.
                Vector3 end_position = move_curve.Interp(1f);
                Vector3 rest = end_position - last_pos;
                last_pos = end_position;
                return rest;  
            }  
        }  
    
        public Vector3 DesirePosition  
        {  
            get  
            {  
                if (!IsDone)  
                {  
                    float t = Mathf.Clamp01((Time.time - start_time) / duration);  
                    return move_curve.Interp(t);  
                }  
                // Returns zero rather than the end point once done, so callers must check IsDone
                // before using it.
                return Vector3.zero;  
            }  
        }  
        public bool IsDone  
        {  
            get { return Time.time - start_time >= duration;}  
        }
        public static implicit operator bool(CurveHelper exists)  
        {  
            return !ReferenceEquals(exists, null);  
        }  
    }
} 
