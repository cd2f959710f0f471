/*
 * Orbits the camera around a target transform using drag input and pinch zoom, in one of two
 * modes: building or book. Each frame that canOrbit is set, ProcessOrbit turns a one-finger drag
 * into angular velocity and adds it to the yaw and pitch. It then clamps the angles by mode,
 * places the camera distance units behind the target and lets the velocity decay. DetectTouches
 * toggles doingOrbit through Orbit, so a drag only feeds velocity while this object is pressed.
 * SetTipo3D must run first so that target is set.
 */
using UnityEngine;

public class CameraOrbit : MonoBehaviour {
		/// <summary>
		/// Set in Awake to the most recently awakened instance; other scripts reach the camera
		/// through it.
		/// </summary>
		public static CameraOrbit instance;
        public float xSpeed = 12.0f;
        public float ySpeed = 12.0f;

        public float scrollSpeed = 10f;
        public Transform target;
        public float distance;

        public float zoomMin = 1f;
        public float zoomMax = 20f;

        public float xMaxEdificio;
        public float xMinEdificio;

        public float xMaxBook;
        public float xMinBook;
        public float yMaxBook;
        public float yMinBook;

        private float x;
        private float y;

        public Vector3 position ;
       
        private Vector2 lastTouch;
        private float speedDamping = 0.3f;
        private float damping = 5f;
        public bool canOrbit;
        public bool doingOrbit = false;

        public enum tipo3D {
            edificio,
            libro
        }
        /// <summary>
        /// Awake defaults this to edificio; SetTipo3D switches it and swaps target along with it.
        /// </summary>
        public tipo3D tipoActual;

        void Awake() {
            instance = this;
            tipoActual = tipo3D.edificio;
        }
   
        // Use this for initialization
        void Start() {
			Vector3 angles = transform.eulerAngles;
			x = angles.y ;
			y = angles.x ;
        }
		/// <summary>
		/// Picks the orbit pivot for the mode and turns the camera to face it at once; the matching
		/// positionOrbit transform must be assigned.
		/// </summary>
		public void SetTipo3D (tipo3D tipo){
			tipoActual = tipo;
			if(tipoActual == tipo3D.libro){
				target = positionOrbitLibros;
			}
			else{
				target = positionOrbitEdificios;
			}
			transform.LookAt(target.position);
		}
        // Update is called once per frame
        void Update() {
            if (canOrbit) {
                x = y = 0;
                ProcessOrbit();
            }
        }
        public void Orbit(bool orbit) {
            doingOrbit = orbit;
        }
        public Transform positionEdificios;
        public Transform positionLibro;
		public Transform positionOrbitEdificios;
        public Transform positionOrbitLibros;        

        /// <summary>
        /// Accumulated pitch and yaw in degrees, kept across frames and mode switches, so after a
        /// switch the current angles are re-clamped to the new mode's limits on the next frame.
        /// </summary>
        float rotationYAxis = 0.0f;
        float rotationXAxis = 0.0f;

        float positionYAxis = 0.0f;
        float positionXAxis = 0.0f;

        /// <summary>
        /// Angular velocity in degrees per frame, added to the angles and then decayed, so the
        /// camera keeps coasting briefly after the finger lifts.
        /// </summary>
        float velocityX = 0.0f;
        float velocityY = 0.0f;


        public float orbitBuildingMin;
        public float orbitBuildingMax;

        public float orbitBookMinX;
        public float orbitBookMaxX;

        public float orbitBookMinY;
        public float orbitBookMaxY;

        public void ProcessOrbit() {
            if( doingOrbit ){
                // The gate is the left mouse button, but the delta comes from touch 0, so without
                // exactly one touch the velocity receives nothing.
                if (Input.GetMouseButton (0)) {
                    Vector2 touchDelta = GetTouchInfo ();
                    // The delta is in viewport units: dragging right by 0.01 of the view with
                    // xSpeed 12 gives delta.x -0.01, so velocityX grows by 0.48 degrees.
                    velocityX += -touchDelta.x * xSpeed * 4f;
                    velocityY += -touchDelta.y * ySpeed * 4f;
                }
            }

            // Pinch zoom runs whether or not doingOrbit is set.
            if (Input.touchCount == 2) {
                CheckZoom ();
            }

            rotationYAxis += velocityX;
            rotationXAxis -= velocityY;

            // Books are clamped on both axes; buildings only on pitch, so yaw spins freely around
            // a building.
            if(tipoActual == tipo3D.libro){
                rotationXAxis = ClampAngle( rotationXAxis , orbitBookMinY , orbitBookMaxY );
                rotationYAxis = ClampAngle( rotationYAxis , orbitBookMinX , orbitBookMaxX );
            }

            else{
                rotationXAxis = ClampAngle( rotationXAxis , orbitBuildingMin , orbitBuildingMax );
            }


            Quaternion toRotation = Quaternion.Euler (transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0);
            Quaternion rotation = Quaternion.Euler (rotationXAxis, rotationYAxis, 0);
            
            Quaternion finalRotation = rotation;
            
            // The camera sits distance units back along its own forward axis from the target, so
            // it always faces the pivot; identity rotation, distance 15 and the target at the
            // origin give (0,0,-15).
            Vector3 negDistance = new Vector3 (0.0f, 0.0f, -distance);
            Vector3 position = finalRotation * negDistance + target.position;

            transform.rotation = finalRotation;
            transform.position = position;

            // Lerp with t = deltaTime*8 removes that share of the velocity each frame (about 13%
            // at 60 fps); Unity clamps t to 1, so at 8 fps or slower the velocity stops in one
            // frame.
            velocityX = Mathf.Lerp (velocityX, 0, Time.deltaTime * 8);
            velocityY = Mathf.Lerp (velocityY, 0, Time.deltaTime * 8);
            // After each book-mode camera move, Libros3D recalculates its buttons so they follow
            // the new view.
            if(tipoActual == tipo3D.libro){
                Libros3D.instance.RecalcularBotones();
            }
        }

        /// <summary>
        /// Returns how far the single touch moved in viewport space since its last Began or Moved
        /// phase, as previous minus current; it returns zero for any other touch count and for
        /// stationary or ending phases.
        /// </summary>
        private Vector2 GetTouchInfo (){
            Vector2 toRet = Vector2.zero;
            if (Input.touchCount == 1) {
                Vector2 pos = Edificios3D.instance.cam2D.ScreenToViewportPoint (Input.GetTouch (0).position);
                
                if (Input.GetTouch (0).phase == TouchPhase.Began) {
                    lastTouch = pos;
                }
                
                if (Input.GetTouch (0).phase == TouchPhase.Moved) {
                    toRet = lastTouch - pos;
                    lastTouch = pos;
                }
            }
            return toRet;
        }

        //Se chequean los touches para saber si se debe hacer zoom
        public void CheckZoom() {
            // Needs at least two touches; ProcessOrbit calls this only when exactly two are down.
            Touch touchZero = Input.touches [0];
            Touch touchOne = Input.touches [1];
            
            //touches must be moving
            if (touchZero.phase != TouchPhase.Moved || touchOne.phase != TouchPhase.Moved) {
                return;
            }
            
            //calculate distance between touches
            Vector2 oldTouchTwoPosition = Edificios3D.instance.cam2D.ScreenToViewportPoint (touchZero.position - touchZero.deltaPosition);
            Vector2 oldTouchOnePosition = Edificios3D.instance.cam2D.ScreenToViewportPoint (touchOne.position - touchOne.deltaPosition);

            Vector2 newTouchTwoPosition = Edificios3D.instance.cam2D.ScreenToViewportPoint (touchZero.position);
            Vector2 newTouchOnePosition = Edificios3D.instance.cam2D.ScreenToViewportPoint (touchOne.position);

            float oldDistanceBetweenTouches = Vector2.Distance ( oldTouchTwoPosition, oldTouchOnePosition);
            float distanceBetweenTouches = Vector2.Distance (newTouchTwoPosition , newTouchOnePosition);
            
            /*
                distanceBetweenTouches < oldDistanceBetweenTouches ----> ZOOM OUT ///// PELLIZCAR
                distanceBetweenTouches > oldDistanceBetweenTouches ----> ZOOM IN //// ESTIRAR
            */
            
            
            float zoom = Mathf.Abs(distanceBetweenTouches - oldDistanceBetweenTouches);
            
            // Spreading the fingers lowers distance: going from 0.20 to 0.25 apart gives zoom
            // 0.05, so distance drops by 1.5; pinching raises it by the same rule.
            if( oldDistanceBetweenTouches > distanceBetweenTouches){
                zoom = -zoom;
            }

            else{
                zoom = Mathf.Abs(zoom);
            }

            distance -= zoom * 30;
             
            distance = Mathf.Clamp(distance, 12.5f, 25f);
        }
        

        /// <summary>
        /// Shifts the angle by one turn if it passes ±360, then clamps it to [min, max]; for
        /// example, 370 with limits -10..30 becomes 10.
        /// </summary>
        public static float ClampAngle (float angle, float min, float max) {
            if (angle < -360F) {
                angle += 360F;
            }

            if (angle > 360F) {
                angle -= 360F;
            }
            return Mathf.Clamp (angle, min, max);
        }
    }
